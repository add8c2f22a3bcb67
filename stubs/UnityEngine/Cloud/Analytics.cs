// Stand-in for the engine's analytics service: it logs each call and sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string projectId) { Debug.Log("Analytics started: " + projectId); }
		public static void CustomEvent(string name, IDictionary<string, object> parameters) { Debug.Log("Analytics event: " + name); }
	}
}
