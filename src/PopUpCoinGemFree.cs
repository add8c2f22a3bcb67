using UnityEngine;

/// <summary>
/// Pauses the game for as long as this popup exists; Closed puts it back to running.
/// </summary>
public class PopUpCoinGemFree : MonoBehaviour {
	public GameObject lbl;
	
	// Use this for initialization
	void Start () {
		GamePublic.currentState = GamePublic.GameState.GamePause;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Closed() {
		AudioClip click =  (AudioClip) Resources.Load("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(click);	
		GamePublic.currentState = GamePublic.GameState.GameRunning;
		Destroy(this.gameObject);
	}

}
