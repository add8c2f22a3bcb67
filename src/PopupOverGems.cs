using UnityEngine;

public class PopupOverGems : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Pauses only when opened while the game runs outside help mode. ClosedPopup resumes only from
		// GamePause, so a popup that never paused also never resumes.
		if (!PlayGameController.isHelp && GamePublic.currentState == GamePublic.GameState.GameRunning) {
			GamePublic.currentState = GamePublic.GameState.GamePause;
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClosedPopup(){
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		if (!PlayGameController.isHelp && GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		// Destroy is deferred to the end of the frame, so the video offer below is still created.
		Destroy (this.gameObject);

		GameObject popUpCredit = Instantiate (Resources.Load ("Prefab/PopupVideo"), Vector3.one, Quaternion.identity) as GameObject;
		GameObject rootUI = GameObject.Find ("Panel");
		popUpCredit.transform.parent = rootUI.transform;	
		popUpCredit.transform.localScale = Vector3.one;
		popUpCredit.transform.localPosition = Vector3.zero;
		// Child index 4 of the PopupVideo prefab must be its message label.
		popUpCredit.transform.GetChild (4).gameObject.GetComponent<UILabel> ().text = " WOULD YOU LIKE TO GET A FREE GEM FOR WATCHING A VIDEO?";
		// false makes AdsviewVideo show the gem ad rather than the coin ad.
		AdsviewVideo.isCoin = false;
	}
	public void showGems(){
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		GamePublic.openGemPanel ();
		Destroy (this.gameObject);
	}
}
