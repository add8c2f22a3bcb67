/*
 * Shows the player's coin and gem totals from GamePublic in two labels. updateContent refreshes
 * both, while updateGems and updateCoins refresh only the one whose amount changed.
 */
using UnityEngine;

public class BuyContainerManager : MonoBehaviour {
	public UILabel coinsLabel;
	public UILabel gemsLabel;
	// Use this for initialization
	void Start () {
		updateContent();
	}
	
	public void updateContent() {
		long coins = GamePublic.getCoins();
		long gems = GamePublic.getGems();
		coinsLabel.text = coins + "";
		gemsLabel.text = gems + "";
	}
	
	public void updateGems() {
		long gems = GamePublic.getGems();
		gemsLabel.text = gems + "";
	}
	
	public void updateCoins() {
		long coins = GamePublic.getCoins();
		coinsLabel.text = coins + "";
	}
	// Update is called once per frame
	void Update () {
	
	}
}
