using UnityEngine;

public class FacebookLogHelper
{
	private static FacebookLogHelper _instance;
	
	public FacebookLogHelper()
	{
	}
	
	/// <summary>
	/// Created on first access and kept in a static field, so every caller shares one instance
	/// across scene loads.
	/// </summary>
	public static FacebookLogHelper Instance
	{
		get
		{
			if (_instance == null)
				_instance = new FacebookLogHelper();
			return _instance;
		}
	}
	
	/// <summary>
	/// Sent when the level is achieved.
	/// </summary>
	/// <param name='maxLevel'>
	/// Max level.
	/// </param>
	public void LogAchievedLevel( int maxLevel )
	{
		// The level travels as the event's value, converted to float, with no extra parameters.
		FB.AppEvents.LogEvent("fb_mobile_level_achieved", maxLevel, null);
	}
	
	
	/// <summary>
	/// Sent when gem has been bought. This is an in-app purchased event
	/// </summary>
	public void LogGems( int gem )
	{
		// The gem count is logged as the purchase amount, with "gem" as the currency code.
		FB.AppEvents.LogPurchase(gem, "gem");
	}
	
	/// <summary>
	/// Sent when coins are bought
	/// </summary>
	public void LogCoin( int coin )
	{
		FB.AppEvents.LogPurchase(coin, "coin");
	}
	
	public void LogItem( string item )
	{
		FB.AppEvents.LogPurchase(1, "item");
	}
	
	/// <summary>
	/// Logs when the app is opened
	/// </summary>
	public void LogActiveApp()
	{
		FB.AppEvents.LogEvent("fb_mobile_activate_app");
	}
	
	/// <summary>
	/// Use this when the user rates the app
	/// </summary>
	public void LogRatedApp()
	{
		FB.AppEvents.LogEvent("fb_mobile_rate");
	}
}
