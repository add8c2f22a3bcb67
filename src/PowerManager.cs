/*
 * Builds a power-up shop panel and handles picking and buying its items. Start fills the grid with
 * rows for power-up types 1..4. Each row is a type-specific prefab followed by one priced item per
 * city, and each item's click is wired to selectItem. selectItem shows the clicked item's text,
 * level and price and lights or greys the purchase button. onPurchaseItemSelect then finds the
 * selected item by tag and opens a confirmation, or a coin or gem panel. toggleDialog fades the
 * panel in or out and destroys it after a fade-out.
 */
using UnityEngine;
using FullSerializer;

public class PowerManager : MonoBehaviour {
	public bool isExpand = false;
	public UIGrid gridItem;
	public string namePowerUp;
	public UITexture btnPurchase;

	public GameObject shopItem;
	string btnPurchaseOn="button-purchase2";
	string btnPurchaseOff="button-purchase-off";
	private bool canBuy = false;
	/// <summary>
	/// Reset to false through isActivePurchaseButton in Start, and set by every selectItem call,
	/// even when the clicked item does not report itself as selected.
	/// </summary>
	private bool isSelected = false;
	/// <summary>
	/// Set by isActivePurchaseButton from the current level's thresholds; onPurchaseItemSelect
	/// reads it only while nothing is selected, and opens the coin panel when it is true.
	/// </summary>
	private bool canBuyNotSelected = false;

	private bool shouldBuyCoinOrGem = false; // If set to false, it's coin, otherwise, it's gem.
	private int coinPrice = 0;
	private int gemPrice = 0;
	// Use this for initialization
	void Start () {
		// Copies the texture of the scene object named ShopItem, so such an object must be active
		// in the scene when Start runs.
		shopItem.GetComponent<UITexture>().mainTexture = GameObject.Find("ShopItem").GetComponent<UITexture>().mainTexture;
		Debug.Log ("Level may day::::" + GamePublic.CURRENTLY_LEVEL);
		isActivePurchaseButton ();
		// Marks the panel as shown, so the first toggleDialog call fades it out.
		isExpand = true;
		// i is the power-up type (1..4) and j the city; j = 0 places the type's own prefab first
		// in the row, with no price and no click handler.
		for (int i = 1; i <= 4; i++) {
			for (int j = 0; j <= GamePublic.NUMBER_CITY; j++) {	
				GameObject ShopItem;
				if (j==0){
					ShopItem = Instantiate(Resources.Load("Prefab/ShopItem/ShopItem"+i), Vector3.one, Quaternion.identity) as GameObject;
				}else{
					ShopItem = Instantiate(Resources.Load("Prefab/ShopItem/ShopItem"), Vector3.one, Quaternion.identity) as GameObject;
				}
				// Re-parenting keeps the world transform, so scale and position are reset here and
				// the grid places the item on Reposition.
				ShopItem.transform.parent = gridItem.transform;
				ShopItem.transform.localScale = Vector3.one;
				ShopItem.transform.localPosition = Vector3.zero;
				ShopItem.SetActive(true);
				if(j>0){
					ShopItemManager itemManager = ShopItem.GetComponent<ShopItemManager>();
					// IDs are stored as strings; selectItem parses typeID back to an int.
					itemManager.cityID = j+"";
					itemManager.typeID = i+"";
					// Types 1 and 3 cost coins and types 2 and 4 cost gems. A price code is a c or
					// g prefix plus an amount: city 3 of type 2 gives "g20". Cities above 4 match
					// no case and keep the prefab's price.
					if(i==1 || i ==3){
						switch(j){
						case 1:
							itemManager.price = "c500";
							itemManager.priceString = "500 coins";
							break;
						case 2:
							itemManager.price = "c1000";
							itemManager.priceString = "1000 coins";
							break;
						case 3:
							itemManager.price = "c2000";
							itemManager.priceString = "2000 coins";
							break;
						case 4:
							itemManager.price = "c5000";
							itemManager.priceString = "5000 coins";
							break;
						}
					}else{
						switch(j){
						case 1:
							itemManager.price = "g5";
							itemManager.priceString = "5 gems";
							break;
						case 2:
							itemManager.price = "g10";
							itemManager.priceString = "10 gems";
							break;
						case 3:
							itemManager.price = "g20";
							itemManager.priceString = "20 gems";
							break;
						case 4:
							itemManager.price = "g50";
							itemManager.priceString = "50 gems";
							break;
						}
					}
					
					UIButton buttonPowerUpEvent = ShopItem.GetComponent<UIButton>();
					// selectItem reads the clicked item from UIButton.current, so one handler
					// serves every item.
					EventDelegate.Add(buttonPowerUpEvent.onClick,selectItem);
				}
			}
		}
		
		// Lays out the children added above, which were all placed at the grid origin.
		gridItem.Reposition ();
	}
	private bool isEnoughMoney(int minCoin, int minGem){
		// True when either currency reaches its threshold: 300 coins and 6 gems pass the 500/5
		// test because of the gems.
		if (GamePublic.getCoins () >= minCoin || (GamePublic.getGems () >= minGem)) {
			return true;
		} else {
			return false;
		}
	}
	private void isActivePurchaseButton(){
		isSelected = false;
		// Levels 1..4 pick the same amounts as the city price table; any other level leaves the
		// button texture and canBuyNotSelected as they were.
		switch (GamePublic.CURRENTLY_LEVEL) {
		case 1:
			if (isEnoughMoney (500, 5))	{
				btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
				canBuyNotSelected = false;
			} else {
				btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase-off") as Texture;
				// True here means that neither currency reaches the level's threshold.
				canBuyNotSelected = true;
			}
			break;
		case 2:
			if (isEnoughMoney (1000, 10))	{
				btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
				canBuyNotSelected = false;
			} else {
				btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture;
				canBuyNotSelected = true;
			}
			break;
		case 3:
			if (isEnoughMoney (2000, 20))	{
				btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
				canBuyNotSelected = false;
			} else {
				btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture;
				canBuyNotSelected = true;
			}
			break;
		case 4:
			if (isEnoughMoney (5000, 50))	{
				btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
				canBuyNotSelected = false;
			} else {
				btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture;
				canBuyNotSelected = true;
			}
			break;
		}
	}
	/// <summary>
	/// Applies the same test as isEnoughMoney and also sets the purchase button texture to match
	/// the result.
	/// </summary>
	public bool compareValue(int minCoin, int minGem){
		
		if (GamePublic.getCoins () >= minCoin || (GamePublic.getGems () >= minGem)) {
			btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
			return true;
		} else {
			btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture;
			return false;
		}

	}
	public void selectItem(){
		isSelected = true;
		UIButton b = UIButton.current;
		ShopItemManager itemManage = b.gameObject.GetComponent<ShopItemManager>();
		// When the clicked item does not report isSelectItem, the labels and the button stay as
		// they were.
		if(itemManage.isSelectItem)
		{
			UILabel titleLabel = this.gameObject.transform.FindChild("titleLabel").gameObject.GetComponent<UILabel>();
			UILabel describleLabel = this.gameObject.transform.FindChild("desLabel").gameObject.GetComponent<UILabel>();
			UILabel priceLabel = this.gameObject.transform.FindChild("priceLabel").gameObject.GetComponent<UILabel>();
			string textForNamePowerup = string.Empty;
			// Types "3" and "5" share one text; a type not listed leaves the description empty.
			switch(itemManage.typeID)
			{
			case "1":
				textForNamePowerup = "Increase profit by 10%";
				break;
			case "2":
				textForNamePowerup = "Add 2 secs to customer's patience";
				break;
			case "3":
				textForNamePowerup = "Return 20% of ingredient cost";
				break;
			case "4":
				textForNamePowerup = "Increase customer frequency by 10%";
				break;
			case "5":
				textForNamePowerup = "Return 20% of ingredient cost";
				break;
			}
			describleLabel.text = textForNamePowerup;
			namePowerUp = textForNamePowerup;
			titleLabel.text = "Level "+itemManage.cityID;
			priceLabel.text = itemManage.priceString;

			// Splits the price code, so "g20" gives "g" and 20; int.Parse throws if the rest is
			// not a number.
			string priceType = itemManage.price.Substring(0,1);
			int price = int.Parse(itemManage.price.Substring(1,itemManage.price.Length-1));
			Debug.Log ("Price nay......."+price);
			// Here the currency follows the type, not the price prefix: types 1 and 3 are checked
			// against coins and the rest against gems.
			if( (int.Parse(itemManage.typeID)==1)|| (int.Parse(itemManage.typeID)==3) ){
				if (GamePublic.getCoins() >= price){
					Debug.Log("POWER PANELLLLLLLLLLL:Mua dc");
					btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;
				}else{
					btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture ;
				}
			}else{
				if (GamePublic.getGems() >= price){
					Debug.Log("POWER PANELLLLLLLLLLL:Mua dc");
					btnPurchase.mainTexture = Resources.Load ("ComeBack/button-purchase2") as Texture;		
				}else{
					Debug.Log("POWER PANELLLLLLLLLLL:ko Mua dc");
					btnPurchase.mainTexture = Resources.Load ("WorldScene/button-purchase-off") as Texture ;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void onPurchaseItemSelect(){
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);

		Debug.Log ("on purchase Item:");
		// With nothing selected, the button only opens the coin panel, and only when the level
		// check set canBuyNotSelected.
		if (isSelected == false) {
			if (canBuyNotSelected == true) {
				GamePublic.openCoinPanel ();
			}
			return;
		}
		// Only objects tagged PowerPanelItem are searched, and the loop stops at the first one
		// with isSelectItem set.
		GameObject[] itemArr = GameObject.FindGameObjectsWithTag("PowerPanelItem");
		foreach (GameObject item in itemArr) {
			//check this item is selected
			ShopItemManager itemManage = item.GetComponent<ShopItemManager> ();
			if (itemManage && itemManage.isSelectItem) {
				// The chosen item is stored in GamePublic before any popup or panel opens.
				GamePublic.shopItemManager = itemManage;
				string priceType = itemManage.price.Substring (0, 1);
				int price = int.Parse (itemManage.price.Substring (1, itemManage.price.Length - 1));
				// Here the currency follows the price prefix: "c" means coins and any other prefix
				// means gems.
				if (priceType == "c") {
					if (GamePublic.getCoins () >= price) {
						//have enought money to buy
						if(!itemManage.canBuy()){
							GamePublic.showConfirmtionPopup(namePowerUp,price.ToString(),true);
						}
					} else {
						if(!itemManage.canBuy()){
							GamePublic.openCoinPanel ();
						}
					}
				} else {
					if (GamePublic.getGems () >= price) {
						if(!itemManage.canBuy()){
							GamePublic.showConfirmtionPopup(namePowerUp,price.ToString(),false);
						}else{
							// Only the gem path with enough gems shows a dialog when canBuy() is
							// true; the coin path does nothing in that case.
							DialogManager.Instance.ShowSubmitDialog ("You already bought this item.", (bool result) => {
							});
						}
					} else {
						if(!itemManage.canBuy()){
							GamePublic.openGemPanel ();
						}
					}
				}
				break;
			}
		}
	}

	public void toggleDialog(){
		AudioClip click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		if (isExpand){
			isExpand =false;
			// Begin targets alpha 1, so from and to are then overwritten to fade from 1 to 0 over
			// half a second.
			TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject, 0.5f,1f);
			tweenAlpha.from = 1f;
			tweenAlpha.to = 0;
			tweenAlpha.AddOnFinished(onFinishAnimation);
		}else{
			// Reactivated before the fade-in starts, because NGUI tweens run in Update and do not
			// advance on an inactive object.
			this.gameObject.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject, 0.5f,1f);
			tweenAlpha.from = 0f;
			tweenAlpha.to = 1f;
			tweenAlpha.AddOnFinished(onFinishAnimation);
			isExpand = true;
		}
	}
	/// <summary>
	/// Runs when either fade ends: after a fade-out isExpand is false and the panel is destroyed;
	/// after a fade-in nothing changes.
	/// </summary>
	void onFinishAnimation(){
		if(isExpand){

		}else{
			Destroy(this.gameObject);
		}					
	}
}
