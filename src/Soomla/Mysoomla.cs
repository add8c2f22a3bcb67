using Soomla;
using Soomla.Store;


namespace Soomla
{
    /// <summary>
    /// Store catalogue handed to Soomla: two currencies, eleven currency packs and one lifetime
    /// good.
    /// </summary>
    public class Mysoomla : IStoreAssets
    {
        //Market Item List
        public const string REMOVE_ADS_ID = "com.fenroza.fcf.removeads";
		/// <summary>
		/// Market product IDs, passed to PurchaseWithMarket. Each must match a product defined in
		/// the app store listing, or the purchase cannot start.
		/// </summary>
		public const string PACK_5GEMS_ID = "com.fenroza.fcf.5gems";
		public const string PACK_20GEMS_ID = "com.fenroza.fcf.20gems";
		public const string PACK_40GEMS_ID = "com.fenroza.fcf.40gems";
		public const string PACK_100GEMS_ID = "com.fenroza.fcf.100gems";
		public const string PACK_500coins_ID = "com.fenroza.fcf.500coins";
		public const string PACK_2000coins_ID = "com.fenroza.fcf.2000coins";
		public const string PACK_4000coins_ID = "com.fenroza.fcf.4000coins";
		public const string PACK_10000coins_ID = "com.fenroza.fcf.10000coins";
		public const string PACK1_ID = "ccom.fenroza.fcf.pack1";
		public const string PACK2_ID = "com.fenroza.fcf.pack2";
		public const string SB_PACK_ID = "com.fenroza.fcf.startpacker";
        public const string COIN_CURRENCY_ITEM_ID = "coin_currency";
        public const string GEM_CURRENCY_ITEM_ID = "gem_currency";
        /** Virtual Currencies **/

		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
            "coin", 						// Name
            "",								// Description
            COIN_CURRENCY_ITEM_ID			// Item ID
        );

        public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency(
            "gem", 							// Name
            "",								// Description
            GEM_CURRENCY_ITEM_ID			// Item ID
        );


		/** Virtual Currency Packs **/
		public static VirtualCurrencyPack PACK_5GEMS = new VirtualCurrencyPack(
			"5 Gems", 						// Name
			"A pack of 5 gems",				// Description
			"5_gems",						// Item ID
			5, 								// Number of currencies in the pack
			GEM_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_5GEMS_ID, 0.99f)	// Purchase type
			);

		/// <summary>
		/// The third constructor argument is the Soomla item ID. It must equal a string tested in
		/// ExampleEventHandler.onItemPurchased, or the purchase credits nothing to the game's
		/// totals.
		/// </summary>
		public static VirtualCurrencyPack PACK_20GEMS = new VirtualCurrencyPack(
			"20 Gems", 						// Name
			"A pack of 20 gems",				// Description
			"20_gems",						// Item ID
			20, 								// Number of currencies in the pack
			GEM_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_20GEMS_ID, 2.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_40GEMS = new VirtualCurrencyPack(
			"40 Gems", 						// Name
			"A pack of 40 gems",				// Description
			"40_gems",						// Item ID
			40, 								// Number of currencies in the pack
			GEM_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_40GEMS_ID, 4.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_100GEMS = new VirtualCurrencyPack(
			"100 Gems", 						// Name
			"A pack of 100 gems",				// Description
			"100_gems",						// Item ID
			100, 								// Number of currencies in the pack
			GEM_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_100GEMS_ID, 9.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_500COINS = new VirtualCurrencyPack(
			"500 Coins", 						// Name
			"A pack of 500 coins",				// Description
			"500_coins",						// Item ID
			500, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_500coins_ID, 0.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_2000COINS= new VirtualCurrencyPack(
			"2000 Coins", 						// Name
			"A pack of 2000 coins",				// Description
			"2000_coins",						// Item ID
			2000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_2000coins_ID, 2.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_4000COINS= new VirtualCurrencyPack(
			"4000 Coins", 						// Name
			"A pack of 4000 coins",				// Description
			"4000_coins",						// Item ID
			4000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_4000coins_ID, 4.99f)	// Purchase type
			);

		public static VirtualCurrencyPack PACK_10000COINS= new VirtualCurrencyPack(
			"10000 Coins", 						// Name
			"A pack of 10000 coins",				// Description
			"10000_coins",						// Item ID
			10000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK_10000coins_ID, 9.99f)	// Purchase type
			);


		/// <summary>
		/// The 10000 coins here is only Soomla's pack amount. What the game actually credits for
		/// pack1, pack2 and sbpack is set in onItemPurchased: 25000/250, 100000/500 and 500/10
		/// coins/gems.
		/// </summary>
		public static VirtualCurrencyPack PACK1 = new VirtualCurrencyPack(
			"Pack1", 						// Name
			"A pack of coin & gem",				// Description
			"pack1",					// Item ID
			10000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK1_ID, 29.99f)	// Purchase type
		);

		public static VirtualCurrencyPack PACK2 = new VirtualCurrencyPack(
			"Pack2", 						// Name
			"A pack of coin & gem",				// Description
			"pack2",					// Item ID
			10000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(PACK2_ID, 49.99f)	// Purchase type
		);

		public static VirtualCurrencyPack SB_PACK = new VirtualCurrencyPack(
			"SB-Pack", 						// Name
			"A pack of coin & gem",				// Description
			"sbpack",					// Item ID
			10000, 								// Number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,			// The currency associated with this pack
			new PurchaseWithMarket(SB_PACK_ID, 2.99f)	// Purchase type
		);

        /** Virtual Goods **/
        public static VirtualGood REMOVE_ADS = new LifetimeVG (
            "No Ads",				// name
            "No More Ads!",			// description
            "no_ads",				// item id
            new PurchaseWithMarket(REMOVE_ADS_ID, 2.99f)
        );
      

        /** Virtual Categories **/
        // Note: This defines the categories for the market and
        // is not a replacement for the progression system.

        public int GetVersion()
        {
            // Reported to Soomla as the version of this asset set.
            return 0;
        }
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[]{COIN_CURRENCY,GEM_CURRENCY};
        }                
        /// <summary>
        /// A pack left out of this array is unknown to Soomla and cannot be bought, even though it
        /// is declared above.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[]{
				PACK_5GEMS,
				PACK_20GEMS,
				PACK_40GEMS,
				PACK_100GEMS,
				SB_PACK,
				PACK_500COINS,
				PACK_2000COINS,
				PACK_4000COINS,
				PACK_10000COINS,
                PACK1,
                PACK2
            };
        }
        public VirtualCategory[] GetCategories()
        {
            // No categories are defined; an empty array is returned rather than null.
            return new VirtualCategory[]{};
        }

        /// <summary>
        /// REMOVE_ADS is a LifetimeVG, so it is owned once and kept. The game-side flag is set in
        /// onItemPurchased.
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[]{REMOVE_ADS};
        }
    }
}
