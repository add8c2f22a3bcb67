/*
 * Runs a store dialog for buying currency. It pauses a running game when it starts and resumes a
 * paused game when it closes. buyCoins maps the clicked button's name to a pack's item ID and
 * passes it to StoreInventory.BuyItem. A name with no match buys nothing and is only logged.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class DiaLogController : MonoBehaviour
{
 

    private const string SKU = "sku";

    private bool _isInitialized = false;
    private string _label = string.Empty;

   

    /// <summary>
    /// Turns a running game into pause so that closing the dialog can resume play.
    /// </summary>
    void Start()
    {
        if (GamePublic.currentState == GamePublic.GameState.GameRunning)
        {
            GamePublic.currentState = GamePublic.GameState.GamePause;
        }
    }
    public void closeDialog()
    {
       AudioClip soundClick = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(soundClick);
        // Only a paused state is switched to running, so a dialog opened from a menu or any other
        // state leaves that state unchanged on close.
        if (GamePublic.currentState == GamePublic.GameState.GamePause)
        {
            GamePublic.currentState = GamePublic.GameState.GameRunning;
        }
        Destroy(this.gameObject);

    }
    public void BuyStarted()
    {
        AudioClip soundClick = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(soundClick);


    }
    public void buyCoins()
    {
        AudioClip soundClick = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(soundClick);
        // UIButton.current is set only while an NGUI button's click handler runs, so this method
        // must be wired to a button event.
        string objButtonName = UIButton.current.gameObject.name;
        
        if (objButtonName == "coins500")
        {

            // BuyItem only starts the purchase; the shown code adds no currency itself.
            StoreInventory.BuyItem(Mysoomla.PACK_500COINS.ItemId);

        }
        else if (objButtonName == "coins2000")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_2000COINS.ItemId);

        }
        else if (objButtonName == "coins4000")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_4000COINS.ItemId);

        }
        else if (objButtonName == "coins10000")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_10000COINS.ItemId);

        }
        else if (objButtonName == "pack1")
        {

            StoreInventory.BuyItem(Mysoomla.PACK1.ItemId);

        }
        else if (objButtonName == "pack2")
        {

            StoreInventory.BuyItem(Mysoomla.PACK2.ItemId);

        }
        else if (objButtonName == "gems5")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_5GEMS.ItemId);

        }
        else if (objButtonName == "gems20")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_20GEMS.ItemId);

        }
        else if (objButtonName == "gems40")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_40GEMS.ItemId);

        }
        else if (objButtonName == "gems100")
        {

            StoreInventory.BuyItem(Mysoomla.PACK_100GEMS.ItemId);

        }

        // The button name is logged whether or not it matched a pack.
        Debug.Log(objButtonName);
    }


    void Update()
    {
      
    }

   

    /** Handling Restoring Transactions **/

    // Here we handle the result of the restore transaction action.
    void onTransactionsRestored(bool success)
    {
        // The same message is logged whether success is true or false.
        Debug.Log("Transactions restored.");
    }
}
