/*
 * Opens the power shop from a button: it plays the click sound, creates a PowerPanel prefab and
 * attaches it to the UI panel.
 */
using UnityEngine;

public class ShopButtonManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void openShopPanel() {
		AudioClip click =  (AudioClip) Resources.Load("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(click);	
		GameObject tg_powerObj = (GameObject)Instantiate (Resources.Load("Prefab/PowerPanel"), Vector3.zero, Quaternion.identity);
		GameObject tg_newUIParent = GameObject.Find("UI Root/Camera/Panel");		
		tg_powerObj.transform.parent = tg_newUIParent.transform;
		tg_powerObj.SetActive (true);		
		// Scale and position are set after reparenting, so they are local to the panel; the panel
		// sits 45 units below its parent's centre.
		tg_powerObj.transform.localScale = new Vector3(1f, 1f, 1f);
		tg_powerObj.transform.localPosition = new Vector3(0, -45f, 0f);
	}
}
