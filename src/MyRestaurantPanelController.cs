using UnityEngine;

/// <summary>
/// The My Restaurant shop: its tabs show one kind of furniture or tableware at a time, and the purchase
/// button buys the selected item with coins.
/// </summary>
public class MyRestaurantPanelController : MonoBehaviour {
	public GameObject purchaseButton;
	public string catolory;

	/// <summary>
	/// Shows only the items of the category (Table, SmallTable, Plate or LargerBowl), read from the
	/// imageName as MyRestaurantItems.saveNewestItem reads it.
	/// </summary>
	public void showGridItems (string catolory) {
		this.catolory = catolory;
		foreach (Transform child in transform.FindChild ("Grid")) {
			MyRestaurantItems item = child.GetComponent<MyRestaurantItems> ();
			if (item) {
				string kind = string.Empty;
				if (item.imageName.Contains ("tb")) {
					kind = "Table";
				} else if (item.imageName.StartsWith ("st")) {
					kind = "SmallTable";
				} else if (item.imageName.StartsWith ("lb")) {
					kind = "LargerBowl";
				} else if (item.imageName.StartsWith ("p")) {
					kind = "Plate";
				}
				child.gameObject.SetActive (kind == catolory);
			}
		}
	}

	/// <summary>
	/// Buys the selected item shown when the coins cover its price; otherwise opens the coin shop.
	/// </summary>
	public void purchaseItem () {
		foreach (Transform child in transform.FindChild ("Grid")) {
			MyRestaurantItems item = child.GetComponent<MyRestaurantItems> ();
			if (item && item.isSelected && child.gameObject.activeSelf && !item.isBought) {
				if (GamePublic.getCoins () >= item.price) {
					GamePublic.addCoins (-item.price);
					item.buyItem ();
					purchaseButton.SetActive (false);
				} else {
					GamePublic.openCoinPanel ();
				}
				return;
			}
		}
	}
}
