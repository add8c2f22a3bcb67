using UnityEngine;

public class MenuItemManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Restores full volume when this scene starts.
		NGUITools.soundVolume = 1;
		AudioListener.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void gotoMenu () {
		Application.LoadLevel("WorldScene");
	}
}
