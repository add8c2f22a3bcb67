// Stand-in for the dialog plug-in: a submit dialog is logged and left for the player; nothing answers it.
using System;
using UnityEngine;

public class DialogManager
{
	public static DialogManager Instance = new DialogManager();
	public void ShowSubmitDialog(string message, Action<bool> callback) { Debug.Log("Dialog: " + message); }
}
