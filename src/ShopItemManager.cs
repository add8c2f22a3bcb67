/*
 * Shows one power item in the shop and tracks whether it is unlocked and whether it is selected.
 * The unlock state lives in a saved bool keyed by cityID and typeID. checkEnable reads that key
 * and switches the child Texture between enableTexture and disableTexture. buyItem writes true to
 * the same key and then calls checkEnable to refresh. toggleSelect deselects every other item
 * tagged PowerPanelItem before selecting this one.
 */
using UnityEngine;

public class ShopItemManager : MonoBehaviour {
		
	public GameObject tg_normal;
	public GameObject tg_select;
	public bool isSelectItem;
	public bool isEnable;
	public string cityID;
	public string typeID;
	public Texture disableTexture;
	public Texture enableTexture;
	public string price;
	public string priceString;
	public ShopItemManager(){
		
	}
	// Use this for initialization
	void Start () {
		checkEnable ();
	}

	public void checkEnable(){
		ShopItemManager sim = this.gameObject.GetComponent<ShopItemManager>();
		// For a city that is not active, isEnable and the texture keep their current values.
		if (sim && GamePublic.isActiveCity (sim.cityID)) {
			// An item counts as locked until a value has been saved for its key.
			isEnable = false;
			if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=unlockPower" + cityID + "type" + typeID)) {
				isEnable =  ES2.Load<bool> (GamePublic.sceneObjectFile + "?tag=unlockPower" + cityID + "type" + typeID);
			}
			UITexture utxC = this.gameObject.transform.Find ("Texture").gameObject.GetComponent<UITexture> ();
			if (isEnable) {
				utxC.mainTexture = enableTexture;
			} else {
				utxC.mainTexture = disableTexture;
			}	
		}

	}

	/// <summary>
	/// Reads the same unlock key but does not change isEnable or the texture. A missing key returns
	/// false.
	/// </summary>
	public bool canBuy(){
		if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=unlockPower" + cityID + "type" + typeID)) {
			return  ES2.Load<bool> (GamePublic.sceneObjectFile + "?tag=unlockPower" + cityID + "type" + typeID);
		}
		return false;
	}

	/// <summary>
	/// Forces the unlocked look without saving anything, so a later checkEnable on an active city
	/// can switch it back to the saved state.
	/// </summary>
	public void setActiveFirst(){
		isEnable = true;
		UITexture utxC = this.gameObject.transform.Find ("Texture").gameObject.GetComponent<UITexture> ();
		if (isEnable) {
			utxC.mainTexture = enableTexture;
		} else {
			utxC.mainTexture = disableTexture;
		}
	}

	public void buyItem(){
		ES2.Save (true, GamePublic.sceneObjectFile + "?tag=unlockPower" + cityID + "type" + typeID);
		checkEnable ();		
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void disableSelect() {
		isSelectItem = false;
		tg_select.SetActive (false);
	}

	public void toggleSelect() {
		
		// sim is this same component, so this returns whenever this item's city is not active.
		ShopItemManager sim = this.gameObject.GetComponent<ShopItemManager>();
		if (sim && !GamePublic.isActiveCity(sim.cityID)) {
			return;
		}
		if (isSelectItem) {
			isSelectItem = false;
			tg_select.SetActive (false);
		} else if(!isEnable){
			GameObject[] listPowerItem;
			listPowerItem = GameObject.FindGameObjectsWithTag ("PowerPanelItem");
			foreach (GameObject objPowerItem in listPowerItem) {
				ShopItemManager sipm_i = objPowerItem.GetComponent<ShopItemManager>();
				if (sipm_i) {
					sipm_i.disableSelect ();
				}
			}
			isSelectItem = true;
			tg_select.SetActive (true);
		}
	}
}
