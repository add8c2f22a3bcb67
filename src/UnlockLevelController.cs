/*
 * Shows an unlock dialog for a level that costs coins and gems, reading the player's balances
 * through GamePublic. Start swaps in the active unlock button texture when both balances cover the
 * price. unlockThisLevel either raises a native Android alert or spends both currencies, marks the
 * level active and refreshes the world scene before closing. The Etcetera alert and prompt events
 * are subscribed while the object is enabled and removed when it is disabled, so destroying the
 * dialog also drops its handlers.
 */
using UnityEngine;

public class UnlockLevelController : MonoBehaviour {

	public UILabel coinLabel;
	public UILabel gemLabel;
	public UILabel levelLabel;

	public int gem;
	public int coin;
	public int level;
	 // Use this for initialization
	void Start () {
		// Expects a child named UnlockButton that carries a UITexture. Its texture only changes
		// when the player can afford both prices; otherwise the prefab's own texture stays.
		UITexture unlockButton = gameObject.transform.FindChild("UnlockButton").GetComponent<UITexture>();
		if (GamePublic.getCoins () >=coin && GamePublic.getGems()>=gem) {
			unlockButton.mainTexture = Resources.Load ("Game Play/BUTTON-UNLOCK-1") as Texture;
		}
	}
	
	public void closeDialog()
	{
				AudioClip sound = (AudioClip)Resources.Load ("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound (sound);
		Destroy (gameObject);
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public void unlockThisLevel()
	{
		// Falling short on either currency shows the alert instead, and the dialog stays open to
		// hear the alert's button. It closes once the level is unlocked.
		if (GamePublic.getGems() < gem || GamePublic.getCoins()<coin) {
			EtceteraAndroid.showAlert("Unlock Level", string.Format("To Unlock this level you need {0} coins and {1} gems  Please Buy more gems and coins to unlock this level.",coin,gem), "OK", "Cancel");
		}
		else
		{
			Debug.Log ("unlock This Level:" + level);
			// Prices are subtracted by adding their negatives. For example, gem 5 and coin 200
			// take balances of 10 gems and 500 coins down to 5 and 300.
			GamePublic.addGems(-gem);
			GamePublic.addCoins(-coin);
			// The level number is passed as a string. A scene object named WorldSceneController
			// must exist for the refresh that follows.
			GamePublic.updateCityActive(level.ToString());
			GameObject worldSceneController = GameObject.Find ("WorldSceneController");
			WorldSceneController scene = worldSceneController.GetComponent<WorldSceneController>();
			scene.updateState();
			closeDialog ();
		}
	}
	#region Event Handler
	void OnEnable()
	{
		Debug.Log ("enable");
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent += promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent += promptCancelledEvent;
	}
	
	void OnDisable()
	{
		// Remove all the event handlers
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent -= promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent -= promptCancelledEvent;
	}
	#endregion
	void alertButtonClickedEvent(string positiveButton)
	{
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
		// Opens the gem panel whatever button text is passed in.
		GamePublic.openGemPanel ();
	}
	void alertCancelledEvent()
	{
		Debug.Log("alertCancelledEvent");
	}
	void promptFinishedWithTextEvent( string param )
	{
		Debug.Log( "promptFinishedWithTextEvent: " + param );
		
	}
	
	void promptCancelledEvent()
	{
		Debug.Log( "promptCancelledEvent" );
	
		
	}
}
