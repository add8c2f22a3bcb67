/*
 * A confirmation popup that pauses the game when created, unless help mode is on. Either answer
 * resumes the game from pause, plays a click and destroys the popup. The yes answer also shows an
 * ad, picking the coin zone or the gem zone from the static isCoin flag; the gem popup sets that
 * flag right after creating this one.
 */
using UnityEngine;

public class AdsviewVideo : MonoBehaviour {
	/// <summary>
	/// Static, so it outlives each popup; true picks the coin zone and false the gem zone.
	/// </summary>
	public static bool isCoin = false;
	// Use this for initialization
	void Start () {
		if (!PlayGameController.isHelp ){
			GamePublic.currentState = GamePublic.GameState.GamePause;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void NoConfimPopup() {
		if (GamePublic.currentState == GamePublic.GameState.GamePause ){
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		Destroy(this.gameObject);
	}
	public void YesConfimPopup(){
		if (GamePublic.currentState == GamePublic.GameState.GamePause){
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		Debug.Log("show CB video");
		if (isCoin) {
			UnityAdsHelper.zoneID = GamePublic.unityAds_100Coins;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_100Coins, true);
		} else {
			UnityAdsHelper.zoneID = GamePublic.unityAds_1Gem;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_1Gem, true);
		}
		Destroy(this.gameObject);
	}
}
