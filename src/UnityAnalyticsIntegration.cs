/*
 * Starts the Unity Analytics SDK with a fixed project ID when this component starts.
 */
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour {

    // Use this for initialization
    void Start () {
        UnityEngine.Cloud.Analytics.UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
    }
}
