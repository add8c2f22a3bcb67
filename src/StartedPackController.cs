/*
 * Handles the starter-pack popup: closing plays a click and destroys it, and buying plays a click
 * and asks the store to buy the SB_PACK item.
 */
using UnityEngine;
using Soomla.Store;

public class StartedPackController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClosedStarted() {
		AudioClip click =  (AudioClip) Resources.Load("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(click);	
		
		Destroy(this.gameObject);
	}

	public void BuyStarted() {
		AudioClip click =  (AudioClip) Resources.Load("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(click);	
		StoreInventory.BuyItem(Soomla.Mysoomla.SB_PACK.ItemId);		
	}
}
