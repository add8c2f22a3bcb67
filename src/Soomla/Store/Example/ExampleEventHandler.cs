/*
 * Subscribes to the store library's events and turns completed purchases into in-game rewards.
 * Constructing an instance registers every handler and nothing unsubscribes them. Each extra
 * instance therefore adds another subscription, and a purchase would be credited once for each
 * live instance. onItemPurchased maps the purchased item ID to gem and coin grants through
 * GamePublic; for the ad-removal items it also saves and sets the remove-ads flag. Most of the
 * other handlers are empty and exist only to satisfy the subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

namespace Soomla.Store.Example {
public class ExampleEventHandler {
    
    public ExampleEventHandler() {
        // Register for StoreEvents
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketRefund += onMarketRefund;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodEquipped += onGoodEquipped;
        StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
        StoreEvents.OnGoodUpgrade += onGoodUpgrade;
        StoreEvents.OnBillingSupported += onBillingSupported;
        StoreEvents.OnBillingNotSupported += onBillingNotSupported;
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
    }

	/// <summary>
	/// Only logs the error code; no recovery or message to the player follows.
	/// </summary>
	public void onUnexpectedStoreError(int errorCode) {
		SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
	}

    /// <summary>
    /// Left empty; rewards are handled in onItemPurchased.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
    }

    public void onMarketRefund(PurchasableVirtualItem pvi) {
    }

    /// <summary>
    /// Compares against the item IDs declared for the packs and goods, not the market product IDs.
    /// An ID that matches no branch grants nothing. The amounts granted are fixed here rather than
    /// read from the pack: for example, pack1 gives 250 gems and 25000 coins.
    /// </summary>
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		if (pvi.ItemId.Equals("5_gems")){
			GamePublic.addGems(5);			
		}else if (pvi.ItemId.Equals("20_gems")){			
			GamePublic.addGems(20);
		}else if (pvi.ItemId.Equals("40_gems")){			
			GamePublic.addGems(40);
		}else if (pvi.ItemId.Equals("100_gems")){	
			GamePublic.addGems(100);
		}else if (pvi.ItemId.Equals("500_coins")){			
			GamePublic.addCoins(500);
		}else if (pvi.ItemId.Equals("2000_coins")){			
			GamePublic.addCoins(2000);
		}else if (pvi.ItemId.Equals("4000_coins")){
			GamePublic.addCoins(4000);
		}else if (pvi.ItemId.Equals("10000_coins")){			
			GamePublic.addCoins(10000);
		}else if (pvi.ItemId.Equals("pack1")){	
			GamePublic.addGems(250);					
			GamePublic.addCoins(25000);
		}else if (pvi.ItemId.Equals("pack2")){			
			GamePublic.addGems(500);					
			GamePublic.addCoins(100000);
		}else if (pvi.ItemId.Equals("sbpack")){	
			GamePublic.addGems(10);					
			GamePublic.addCoins(500);
			// Saving the flag makes the ad removal last across sessions, while setting
			// GamePublic.isRemoveAds applies it to the running session. The no_ads branch repeats
			// both steps.
			ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isRemoveAds");
			GamePublic.isRemoveAds = true;		
			
		}else if (pvi.ItemId.Equals("no_ads")){	
			ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isRemoveAds");
			GamePublic.isRemoveAds = true;		
		}


    }

    /// <summary>
    /// These handlers are registered in the constructor but do nothing. Behaviour for their events
    /// can be added here without changing the subscriptions.
    /// </summary>
    public void onGoodEquipped(EquippableVG good) { 
    }

    public void onGoodUnequipped(EquippableVG good) {

    }

    public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {

    }

    public void onBillingSupported() {

    }

    public void onBillingNotSupported() {

    }

    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){        
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi){        
    }

    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
    }
    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
    }
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){
    }

    public void onRestoreTransactionsStarted(){
    }
    public void onRestoreTransactionsFinished(bool success){
    }
    public void onSoomlaStoreInitialized(){
    }

	public void onIabServiceStarted(){
		
	}
	public void onIabServiceStopped(){
		
	}
}
}
