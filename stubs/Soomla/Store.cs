// Stand-in for the store plug-in. The billing service is not rebuilt: the catalogue is kept, a purchase
// is started and then answered unpaid (cancelled), a restore restores nothing, and nothing here ever
// raises OnItemPurchased.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message) { Debug.Log(tag + " ERROR: " + message); }
	}
}

namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string ItemId;
		protected VirtualItem(string name, string description, string itemId) { ItemId = itemId; }
	}
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}
	public class PurchaseWithMarket
	{
		/// <summary>
		/// The product id and price are dropped here; Soomla keeps them for the market purchase.
		/// </summary>
		public PurchaseWithMarket(string productId, double price) { }
	}
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId) { }
	}
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		/// <summary>
		/// The amount and currency id are dropped here, so nothing is ever credited; Soomla gives
		/// the currency when the pack is bought.
		/// </summary>
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public class EquippableVG : LifetimeVG
	{
		public EquippableVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public class UpgradeVG : VirtualGood
	{
		public UpgradeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public class VirtualCategory { }

	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<int> OnUnexpectedStoreError = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;
		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			Debug.Log("Store initialized, catalogue version " + storeAssets.GetVersion());
			StoreEvents.OnSoomlaStoreInitialized();
		}
		public static void RestoreTransactions()
		{
			Debug.Log("Store: restore transactions (nothing to restore)");
			StoreEvents.OnRestoreTransactionsStarted();
			// Reports success at once with nothing restored, whereas Soomla asks the market for
			// past purchases.
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory
	{
		/// <summary>Starts the market purchase of a catalogue item; the stand-in answers unpaid.</summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = SoomlaStore.assets == null ? null :
				SoomlaStore.assets.GetCurrencyPacks().Cast<PurchasableVirtualItem>().Concat(SoomlaStore.assets.GetGoods()).FirstOrDefault(i => i.ItemId == itemId);
			if (item == null) { Debug.Log("Store: unknown item " + itemId); StoreEvents.OnUnexpectedStoreError(0); return; }
			Debug.Log("Store: purchase started " + itemId);
			StoreEvents.OnMarketPurchaseStarted(item);
			Debug.Log("Store: purchase not paid " + itemId);
			// The purchase is always cancelled here. In Soomla, a paid purchase raises
			// OnMarketPurchase and OnItemPurchased and credits the item.
			StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}
