// Stand-in for the social network's SDK: it starts at once, logs each app event and sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
}

public static class FB
{
	public static bool IsInitialized { get; private set; }
	/// <summary>
	/// onHideUnity is ignored and onInitComplete runs before Init returns; the Facebook SDK calls
	/// it asynchronously.
	/// </summary>
	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity)
	{
		IsInitialized = true;
		onInitComplete();
	}
	public static void ActivateApp() { Debug.Log("FB: app activated"); }

	public static class AppEvents
	{
		public static void LogEvent(string name, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB event: " + name + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
		}
		public static void LogPurchase(float amount, string currency) { Debug.Log("FB purchase: " + amount + " " + currency); }
	}
}

public static class FbDebug
{
	public static void Log(string message) { Debug.Log(message); }
}
