/*
 * Spawns the coin panel prefab under the scene's UI panel when showCoin is called; Start and
 * Update are empty.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class CoinPanelManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void showCoin(){
		GameObject popupCoin = (GameObject)Instantiate (Resources.Load ("Prefab/CoinPanel"), Vector3.zero, Quaternion.identity);
		
		GameObject panel = GameObject.Find ("UI Root/Camera/Panel");
		
		popupCoin.transform.parent = panel.transform;
		popupCoin.SetActive (true);
		// Scale and local position are reset after reparenting so the popup sits at the panel's
		// origin at its normal size.
		popupCoin.transform.localScale = Vector3.one;
		popupCoin.transform.localPosition = Vector3.zero;

	
	}
}
