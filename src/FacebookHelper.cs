using UnityEngine;
using Facebook;

public class FacebookHelper : MonoBehaviour
{
	/*	Methods	*/
	#region Methods
	//	Use this for initialization
	void Awake()
	{
		// Stays disabled until FB.Init calls SetInit, so it does no work before Facebook is ready.
		enabled = false;
		FB.Init(SetInit, null);
	}
	
	void Start()
	{
		DontDestroyOnLoad(this);
	}
	
	void SetInit()
	{
		enabled = true;
		FB.ActivateApp();
		FacebookLogHelper.Instance.LogActiveApp();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			// Check the pauseStatus to see if we are in the foreground
			// or background
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
		}
	}
	
	#endregion
}
