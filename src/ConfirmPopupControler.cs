/*
 * Drives the in-game confirmation popup for buying boosts with coins or gems. showConfirmtionPopup
 * pauses the game, instantiates the prefab and fills its labels from the clicked button's name. It
 * then parents the popup to the scene panel. BuyItemUpgrade reads the price from the shared
 * GamePublic.shopItemManager and charges coins or gems. If the player has too little, it opens the
 * matching purchase panel instead. It always ends in closePopup, which advances the help tutorial
 * or resumes a paused game, then destroys the popup.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using System.Collections.Generic;
public class ConfirmPopupControler : MonoBehaviour {
	public UILabel title;
	public UILabel price;
	public GameObject iconCoin;
	public GameObject iconGem;
	// Use this for initialization
	void Start () {
	
	}
	static Dictionary<string,int> bg= new Dictionary<string, int>();
	
	// Update is called once per frame
	void Update () {
	
	}
	public void closePopup()
	{
        AudioClip soundClick = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(soundClick);
        // Without a PlayGameController in the scene, the popup is only destroyed and the game
        // state is left as it is.
        if (GameObject.Find("PlayGameController") != null)
        {
            PlayGameController pl = GameObject.Find("PlayGameController").GetComponent<PlayGameController>();
            // From help step 15 onward during the tutorial, closing the popup advances the help
            // and does not resume play.
            if ((PlayGameController.isHelp == true) && (pl.helpb >= 15))
            {
                pl.nextHelp();
            }
            else if (GamePublic.currentState == GamePublic.GameState.GamePause)
            {
                
                    pl.GameResume();


                

            }
        }
        Destroy(this.gameObject);
	}
	public void showConfirmtionPopup(GameObject btnClicked)
	{
        GamePublic.currentState = GamePublic.GameState.GamePause;
		// The pause is set before the popup exists, so the game stays paused until closePopup
		// resumes it.
		GameObject popupConfirm = (GameObject)Instantiate (Resources.Load ("Prefab/ConfirmPopupGameplay"), Vector3.one, Quaternion.identity);
        GameObject cardNameBtn = popupConfirm.transform.FindChild("LabelName").gameObject;
        UILabel lblName = cardNameBtn.GetComponent<UILabel>();
        GameObject cardPriceBtn = popupConfirm.transform.FindChild("LabelPrice").gameObject;
        UILabel lblPrice = cardPriceBtn.GetComponent<UILabel>();
        // Button names that are not listed here leave the prefab's labels unchanged.
        switch(btnClicked.transform.name){
           
            case "BtnFreeeze":
                lblName.text="Freeze clients patience for 5 secs.";
                lblPrice.text = GamePublic.cost_for_freeze_all_users + "";

                break;
            case "BtnRestock":
                lblName.text = "Restock all your food ingredients.";
                lblPrice.text = GamePublic.cost_for_filling_all_ingredients + "";
                break;
            case "FastMaker":
                lblName.text = "Sever all of client instantly.";
                lblPrice.text = GamePublic.cost_for_filling_fast_sandwich_maker + "";
                break;
        }
      


		// The first object named Panel in the scene becomes the parent, so the popup is drawn
		// inside that UI panel.
		GameObject panel = GameObject.Find ("Panel");
		
		
		popupConfirm.transform.parent = panel.transform;
        popupConfirm.transform.localScale = new Vector3(1, 1, 1);
        popupConfirm.transform.localPosition = new Vector3(1, 1, 1);
		popupConfirm.SetActive (true);
	}
    public void BuyItemUpgrade()
    {
        AudioClip soundClick = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(soundClick);
        // The price string is a type letter followed by an amount: "c150" is charged as 150 coins,
        // and any other first letter is charged in gems.
        string typePrice = GamePublic.shopItemManager.price.Substring(0, 1);
        // int.Parse throws if the text after the first character is not a whole number.
        int pricePlus = int.Parse(GamePublic.shopItemManager.price.Substring(1, GamePublic.shopItemManager.price.Length - 1));
        if (typePrice == "c")
        {
            if (GamePublic.getCoins() >= pricePlus)
            {
                AudioClip soundClick1 = Resources.Load("Sound/coin_purchase_upgrade", typeof(AudioClip)) as AudioClip;
                NGUITools.PlaySound(soundClick1);
                GamePublic.addCoins(-pricePlus);
                GamePublic.shopItemManager.buyItem();


            }
            else
            {
                // If coins are short, nothing is charged and the coin purchase panel opens
                // instead.
                GamePublic.openCoinPanel();
            }
        }
        else
        {
            if (GamePublic.getGems() >= pricePlus)
            {
                AudioClip soundClick1 = Resources.Load("Sound/coin_purchase_upgrade", typeof(AudioClip)) as AudioClip;
                NGUITools.PlaySound(soundClick1);
                GamePublic.addGems(-pricePlus);
                GamePublic.shopItemManager.buyItem();

            }
            else
            {
                GamePublic.openGemPanel();

            }
        }
        // closePopup runs whether or not the purchase went through.
        closePopup();

    }
}
