/*
 * Runs the main menu's startup. It initializes the store once per process, loads an interstitial,
 * grants one-time currency, applies remove-ads and pro state to the menu buttons, and on the first
 * menu visit of a run shows either a rating dialog or the daily bonus popup. Persistent state
 * lives in the ES2 file GamePublic.sceneObjectFile under "?tag=" keys, so each one-time action
 * checks its tag, acts, then saves the tag. Button handlers load scenes, buy, restore or share,
 * and the Android alert callback reads the same saved rating plist that Start and showCustomPopup
 * parse.
 */
using UnityEngine;
using System.Collections;
using System;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;
using System.Collections.Generic;
using PlistCS;
using GoogleMobileAds.Api;
using UnionAssets.FLE;

public class MenuController : MonoBehaviour {
	private const string SKU = "sku";
	/// <summary>
	/// Static, so it outlives scene reloads and serves as the marker that store setup has already
	/// run.
	/// </summary>
	private static ExampleEventHandler handle;
	private bool _isInitialized = false;
	private GameObject restore;
	public static bool showCustomDialog = true;
	// Use this for initialization
	void Start () {
		// Coming back to the menu finds handle set, so SoomlaStore.Initialize and the event
		// handler are not created a second time.
		if(handle == null){
			SoomlaStore.Initialize(new Mysoomla());
			handle = new ExampleEventHandler();	
		}
		GamePublic.interstitial = new InterstitialAd(GamePublic.Admob_ID);
		AdRequest request = new AdRequest.Builder().Build();
		GamePublic.interstitial.LoadAd(request);
		// On the very first launch the tag is absent, so no ad is shown and the tag is saved.
		// Later launches show ads unless the isRemoveAds tag exists; only its existence is checked
		// here, not its stored value.
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=opengamefirsttime")) {
			if (!ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRemoveAds"))
			{GamePublic.showAdsMod();}
			
		} else {
			ES2.Save(true, GamePublic.sceneObjectFile+"?tag=opengamefirsttime");
		}
		// Saved right after granting, so this gift is given once per save file.
		if(!ES2.Exists(GamePublic.sceneObjectFile+"?tag=add5gems50coins")){
			GamePublic.addGems(GamePublic.add_4gems);
			GamePublic.addCoins(GamePublic.add_50coins);
			ES2.Save(true,GamePublic.sceneObjectFile+"?tag=add5gems50coins");
		}
		GamePublic.preloadAd(); // preload admob
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRemoveAds")){
			GamePublic.isRemoveAds = ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=isRemoveAds");
			if (GamePublic.isRemoveAds){
				GameObject g1= GameObject.Find("removeAds");
				if (GamePublic.isRemoveAds) {
					g1.SetActive(false);
				} else {
					g1.SetActive(true);
				}
			}
		}
		// The flag is static, so the custom popup appears once per app run rather than on every
		// return to the menu.
		if(showCustomDialog){
			showCustomPopup();
			showCustomDialog = false;
		}
		Application.targetFrameRate = 60;
		GameObject g = GameObject.Find("removeAds");

		// Assumes active objects named removeAds and restore are in the scene, since
		// GameObject.Find returns null for missing or inactive objects.
		if(GamePublic.isProVersion){
			GameObject remove = GameObject.Find("removeAds");
			remove.SetActive(false);
			GameObject resto = GameObject.Find("restore");
			resto.SetActive(false);

		}
		
		// The first check above has already saved this tag, so this branch is taken on every
		// launch, including the first.
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=opengamefirsttime")) {
			if (!ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRemoveAds"))
			{GamePublic.showRandomFullScreenAds();}
			
		} else {
			ES2.Save(true, GamePublic.sceneObjectFile+"?tag=opengamefirsttime");
		}
		GamePublic.requestProductKit();

		//day staus
		GameObject panel = GameObject.Find("UI Root/Camera/Panel");
		// isOpenGame is static and set at the end of this block, so the status, rating and bonus
		// logic runs once per process run.
		if(!GamePublic.isOpenGame) {
			// srTime is written with DateTime.Now.ToString() in the device culture and parsed back
			// below with DateTime.Parse in the same culture.
			if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=firstGame") == false) { //day firt game
				ES2.Save(true,GamePublic.sceneObjectFile + "?tag=firstGame");
				ES2.Save(DateTime.Now.ToString(),GamePublic.sceneObjectFile + "?tag=srTime");
			}
			else {

			}
			DateTime srtime = DateTime.Parse(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=srTime"));
			DateTime current = DateTime.Now; //ngay hien tai
			bool cansrt = true;
			// The rating config is plist text saved by startRatting. The indexer throws if a key
			// is missing, and int.Parse throws if a bonus value is not numeric.
			if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting")) {
				Dictionary<string,object> ratingConfig = (Dictionary<string,object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
				GamePublic.coinSr = int.Parse(ratingConfig["CoinsSrBonus"].ToString());
				GamePublic.gemSr = int.Parse(ratingConfig["GemsSrBonus"].ToString());
				if(ratingConfig["CanshowSrDialog"].ToString() == "YES") {
					GamePublic.shareBonus = true;
				}
				else {
				}
			}
			// dateTimeSr must be a Gregorian date in dd/MM/yyyy form, or ParseExact throws. It is read
			// the same under every device locale.
			DateTime dtsr = DateTime.ParseExact(GamePublic.dateTimeSr,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
			// ParseExact gives midnight at the start of that day, so cansrt turns false from the
			// first moment after it begins.
			if(DateTime.Now > dtsr) {
				cansrt = false;
				Debug.Log("datetime not lon hon");
			}
			else {
				Debug.Log("date time nho hon");
			}
			// Counts the calendar days since the first game, across months and years.
			if((current.Date - srtime.Date).Days < 5 && !ES2.Exists(GamePublic.sceneObjectFile + "?tag=isRating1") && cansrt) {
				// Shown only within the first five calendar days, while isRating1 is absent and
				// cansrt holds. With the first game on day D, day D+4 gives 4 < 5 and shows this
				// dialog, and day D+5 falls through to dailyBonusCheck.
				GameObject ask = (GameObject)Instantiate(Resources.Load ("Prefab/SorryDiaLog"),Vector3.zero,Quaternion.identity);
				GameObject up = GameObject.Find("UI Root/Camera/Panel");
				ask.transform.parent = up.transform;
				ask.SetActive(true);
				ask.transform.localScale = Vector3.one;
				ask.transform.localPosition = Vector3.zero;
			}
			else {
				dailyBonusCheck ();
			}
			GamePublic.localNotifyMessage();
			GamePublic.isOpenGame = true;
			Debug.Log("isOpenGame");
		}
		// The concatenation gives the key "...?tag=lastDayUnlock1". Its presence marks the default
		// profile as started, so newGames shows the reset prompt.
		if(ES2.Exists(GamePublic.sceneObjectFile +"?tag=lastDayUnlock"+1)==true) {
			ES2.Save(true,GamePublic.sceneObjectFile + "?tag=Profile");
		}
		if(ES2.Exists(GamePublic.sceneObjectFile +"?tag=lastDayUnlock"+1)==true) {
			ES2.Save(true,GamePublic.sceneObjectFile + "?tag=Profile");
		}
		// Default 0 means the default profile. For 1 or 2, selectProfile becomes "1" or "2", while
		// the gift tags use Profile2 and Profile3, one higher than pro.
		int pro = 0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=lastSelectProfile")) {
			pro = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=lastSelectProfile");
			Debug.Log("lastSelectProfile" + pro);
		}
		if(pro>0){
			GamePublic.selectProfile = pro + string.Empty;
			Debug.Log("selectProfile" + pro);
			if(pro == 1) {
				if(!ES2.Exists(GamePublic.sceneObjectFile+"?tag=add5gems50coinsProfile2")){
					GamePublic.addGems(5);
					GamePublic.addCoins(GamePublic.add_50coins);

					ES2.Save(true,GamePublic.sceneObjectFile+"?tag=add5gems50coinsProfile2");
				}
			}
			else if(pro == 2 ) {
				if(!ES2.Exists(GamePublic.sceneObjectFile+"?tag=add5gems50coinsProfile3")){
					GamePublic.addGems(5);
					GamePublic.addCoins(GamePublic.add_50coins);

					ES2.Save(true,GamePublic.sceneObjectFile+"?tag=add5gems50coinsProfile3");
				}
			}
		}
		else{
			GamePublic.selectProfile = string.Empty;
		}
		GameObject c = GameObject.Find("Continue");
		// With the default profile and a positive coin balance, this saves "?tag=Profile". Only
		// the Save is guarded, since the if has no braces.
		if( GamePublic.selectProfile == string.Empty && GamePublic.getCoins() > 0)
			ES2.Save(true,GamePublic.sceneObjectFile + "?tag=Profile" + GamePublic.selectProfile);
		GameObject bc = GameObject.Find("BuyContainer");
		// Assumes an object named BuyContainer with a BuyContainerManager; updateContent refreshes
		// it after the currency grants above.
		BuyContainerManager bcm = bc.GetComponent<BuyContainerManager>();
		bcm.updateContent();

	}

	//Share IOS
	private void Awake() {
		// Registered in Awake, so the listeners exist before Start runs. Both handlers do nothing.
		IOSSocialManager.instance.addEventListener("facebook_post_success", OnPostSuccses);
		IOSSocialManager.instance.addEventListener("twitter_post_success", OnPostSuccses);
		
		IOSSocialManager.instance.addEventListener("facebook_post_failed", OnPostFailed);
		IOSSocialManager.instance.addEventListener("twitter_post_failed", OnPostFailed);
	}

	
	private void OnPostFailed () {}
	private void OnPostSuccses () {
		}


	/// <summary>
	/// The share itself always runs. The coin and gem bonus is added only when the config enabled
	/// it, and at most once per save file because of the sharebonus tag.
	/// </summary>
	public void shareFB() {
		GamePublic.shareFB();
		if(GamePublic.shareBonus && !ES2.Exists(GamePublic.sceneObjectFile + "?tag=sharebonus")) {
			GamePublic.addCoins(GamePublic.coinSr);
			GamePublic.addGems(GamePublic.gemSr);
			ES2.Save(true,GamePublic.sceneObjectFile + "?tag=sharebonus");
		}
	}
	public void newGames() {
		// The key is "Profile" plus selectProfile, e.g. "" gives "?tag=Profile" and "1" gives
		// "?tag=Profile1". A new profile is marked and goes to ChooseCharacter; an existing one
		// gets the ResetMenu confirmation.
		if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=Profile"+GamePublic.selectProfile)) {
			ES2.Save(true,GamePublic.sceneObjectFile + "?tag=Profile"+GamePublic.selectProfile);
			Application.LoadLevel("ChooseCharacter");
		}
		else {
			GameObject confirm = (GameObject)Instantiate(Resources.Load ("Prefab/ResetMenu"),Vector3.zero,Quaternion.identity);
			GameObject up = GameObject.Find("UI Root/Camera/Panel");
			// Reparenting comes first, then local scale and position are reset so the prefab sits
			// centered at unit size inside the NGUI panel.
			confirm.transform.parent = up.transform;
			confirm.SetActive(true);
			confirm.transform.localScale = Vector3.one;
			confirm.transform.localPosition = Vector3.zero;
		}
		
	}
	public void removeKey(string key) {
		if(ES2.Exists(key)) {
			ES2.Delete(key);
		}
	}
	public void OpenProfile() {
		Application.LoadLevel("ProfileScene");
	}
	public void dailyBonusCheck() {
		int accumulatePlayDay = 0;
		// The zero OLE Automation date lies far in the past, so with no saved bonus the same-day
		// check below fails and the popup is shown. This assumes DateBonus is saved whenever
		// DailyBonus is.
		DateTime dailyBonusDate = DateTime.FromOADate(0);
		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=DailyBonus")) {
			accumulatePlayDay = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=DailyBonus");
			dailyBonusDate = DateTime.FromOADate(ES2.Load<double>(GamePublic.sceneObjectFile+"?tag=DateBonus"));
		}
		Debug.Log("Day Play:" + accumulatePlayDay);
		DateTime today = DateTime.Now;
		// Compared by calendar day, month and year, so a bonus already taken earlier today
		// suppresses the popup.
		if (dailyBonusDate.Day == today.Day && dailyBonusDate.Month == today.Month && dailyBonusDate.Year == today.Year)
			return;
		GameObject dailyBonus = (GameObject)Instantiate(Resources.Load ("Prefab/ComeBack"),Vector3.zero,Quaternion.identity);
		GameObject panel = GameObject.Find("UI Root/Camera/Panel");
		dailyBonus.transform.parent = panel.transform;
		dailyBonus.SetActive(true);
		dailyBonus.transform.localScale = Vector3.one;
		dailyBonus.transform.localPosition = Vector3.zero;
	}
	
	void showCustomPopup () {
		Debug.Log(" Log show custom Popup");
		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=Ratting")) {
			Dictionary<string, object> ratingConfig = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
			// The OK answer is handled in alertButtonClickedEvent, which reads custom_popup_url
			// from the same config.
			if(ratingConfig["CanshowCustomPopup"].ToString() == "YES") {
				Debug.Log("show custom Popup");
				string titlName = ratingConfig["custom_popup_name"].ToString();
				string bodyName = ratingConfig["custom_popup_text"].ToString();
				EtceteraAndroid.showAlert(titlName,bodyName,"OK","Cancel");
			}
		}
	}
	IEnumerator startRatting() {
		WWW www = new WWW(GamePublic.urlratting);
		// Waits until the download finishes, then stores the raw response text as the rating
		// config.
		yield return www;
		ES2.Save(www.text,GamePublic.sceneObjectFile + "?tag=Ratting");
		print("save ratting");
	}
	public void bonus(int day) {
	}
	public void newGame() {
		Application.LoadLevel("unibillDemo");
	}
	public void continueGame() {
		Application.LoadLevel("WorldScene");
	}
	public void ratingGame() {
		Application.OpenURL(GamePublic.gameurl);
	}
	public void gotoShop() {
		GamePublic.openCoinPanel();
	}

	// Update is called once per frame
	void Update () {
	}
	public void removeAds() {
		// Only starts the purchase; the result arrives through the store's event handler.
		StoreInventory.BuyItem(Mysoomla.REMOVE_ADS.ItemId);

	}
	public void restoreIAP() {
		SoomlaStore.RestoreTransactions();
	}
	/// <summary>
	/// OnEnable and OnDisable pair up, so the static event stops calling this menu once it is
	/// disabled or destroyed.
	/// </summary>
	void OnEnable() {
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}


	void OnDisable() {
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}


	void restoreTransactionsFinished() {
		Debug.Log("restoreTransactionsFinished");
	}


	void alertButtonClickedEvent(string positiveButton) {
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
		// Matches the "OK" label passed to showAlert. It reloads the config, which exists whenever
		// showCustomPopup showed the alert.
		if(positiveButton == "OK") {
			Dictionary<string, object> ratingConfig = (Dictionary<string, object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=Ratting"));
			Application.OpenURL(ratingConfig[	"custom_popup_url"].ToString());
		}
	}
	
	void alertCancelledEvent() {
		Debug.Log("alertCancelledEvent");
	}
	
	
	void promptFinishedWithTextEvent(string param) {
		Debug.Log("promptFinishedWithTextEvent: " + param);
	}
	
	void promptCancelledEvent() {
		Debug.Log("promptCancelledEvent");
	}
	public void viewVideo() {
		Debug.Log("show CB video");
		// The zone ID is set before ShowAd.
		UnityAdsHelper.zoneID = GamePublic.unityAds_1Gem;
		UnityAdsHelper.ShowAd(GamePublic.unityAds_1Gem,true);
	}
}
