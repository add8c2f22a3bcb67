// Stand-ins for the native-dialog, notification and social-posting plug-ins. Alerts and notifications
// are logged; a button press on an alert comes only from whoever raises EtceteraAndroidManager's event.
// No post is ever made.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		Debug.Log("Notification in " + secondsFromNow + " s: " + subtitle);
		return requestCode;
	}
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "/" + negativeButton + "]");
	}
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
	public static Action alertCancelledEvent;
	public static Action<string> promptFinishedWithTextEvent;
	public static Action promptCancelledEvent;
}

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();
}

public class IOSSocialManager
{
	public static IOSSocialManager instance = new IOSSocialManager();
	/// <summary>No post is ever made, so no listener is ever called.</summary>
	public void addEventListener(string eventName, UnionAssets.FLE.EventHandlerFunction handler) { }
	public void FacebookPost(string text, Texture2D texture)
	{
		Debug.Log("Social post (not posted): " + text);
	}
}
