/*
 * Holds the game's shared static state and helpers: tuning constants, the current level and city,
 * menus, popups, ads and saved currency. Saved values go through ES2 under keys made of
 * sceneObjectFile, a "?tag=" name and a profile suffix, so the getters, adders and city flags all
 * read and write the same slots for the selected profile. Food and drink helpers pick prefab names
 * by current_city and load them from Resources. Currency adders save first and then make each
 * BuyContainer-tagged object refresh. The ad show methods use the static interstitial, so
 * preloadAd has to run before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GoogleMobileAds.Api;
using PlistCS;

/// <summary>
/// Start and Update are empty and every other member is static, so callers use the class without an
/// instance.
/// </summary>
public class GamePublic : MonoBehaviour
{
	public enum GameState{
		GameRunning,
		GamePause,
		GameOver
	}
	public static string selectProfile;
	public static GameState currentState;
	public static int coinSr;
	public static int gemSr;
	public static InterstitialAd interstitial;
	public static bool loadAdFirst;
	public static bool isOpenGame;
	public static bool isRemoveAds;
	public static bool isPack3;

	public static ShopItemManager shopItemManager;

	public static int CURRENTLY_LEVEL;
	public static GameObject iconGem,iconCoin;
	
	public static bool unLockNewCharacter7=false;
	public static bool unLockNewCharacter8=false;
	public static bool unLockNewCharacter9=false;
	public static bool unLockNewCharacter10=false;
	public static bool unLockNewCharacter11=false;
	public static bool unLockNewCharacter12=false;
	public static bool unLockNewCharacter13=false;
	public static bool unLockNewCharacter14=false;
	public static bool unLockNewCharacter15=false;
	public static bool unLockNewCharacter16=false;

	private static Dictionary<string,int>hd;

	public static string iosAppToken = "YOUR_IOS_APP_TOKEN";
	public static string iosAppSecret = "YOUR_IOS_APP_SECRET";


	public static float delayTime = 60f;
	/// <summary>
	/// Static initializers run top to bottom, so this must stay above the timers that add it:
	/// character_waiting_time is 10+3=13 and character_angry2_time is 14+3=17.
	/// </summary>
	public static int addtion_time = 3;
	/// <summary>
	/// character_eating_time adds this value, so at 0 eating lasts 4.
	/// </summary>
	public static int character_waits_for_rewarding=0;
	public static int character_waiting_time= 10+addtion_time;
	public static int character_waiting_timeFood= 7+addtion_time;
	//time for character show angry 1
	public static int character_angry1_time= 9+addtion_time;
	//time for character show angry 2
	public static int character_angry2_time= 14+addtion_time;
	//time for character reading the menu
	public static int character_readmenu_time= 2;
	//time for character eating
	public static int character_eating_time= 4+character_waits_for_rewarding;
	//time for character happy
	public static int character_happyly_time= 3;
	//current level
	public static int current_level= 0;
	//current city
	public static int current_city= 1;
	
	//buy button time
	public static float itemBuy_time = 1.5f;
	
	public static int time_bonus_food = 3;
	public static int time_buy_slow = 15;
	public static int time_buy_fast = 0;
	public static float time_add_newPerson = 20f;
	
	//change prices for each
	public static int price_Buns=10;
	public static int price_Salad=12;
	public static int price_Drinks=2;
	public static int price_Soup=7;
	
	public static string urlratting="https://dl.dropboxusercontent.com/s/28rth0ag5b0683u/Food%20Court%20Fever.plist";
	/// <summary>
	/// getRandomMessage draws from this array by its length, so new entries join the pool with no
	/// other change.
	/// </summary>
	public static string[] localNotify =new string[]{
		"Are you capable enough to make it delicious and serve it fast? Try Sandwich Maker now!",
		"It is quite a rush day! Where is our No.1 employee today?",
		"Earn more money and upgrade your kitchen to the latest! Play Sandwich Maker"
	};
	
	
	public static int TYPE_BONUS_COINS = 0;
	public static int TYPE_BONUS_TIME = 1;
	
	public static int TYPE_ADD_TIME = 1;
	public static string dateTimeSr = "15/02/2015";
	
	// Power Up Constants
	public static int cost_for_freeze_all_users = 1;
	public static int cost_for_filling_all_ingredients = 2;
	public static int cost_for_filling_fast_sandwich_maker = 3;
	public static int freeze_time = 5;
	
	//define automove animation time to high and low order will shown faster or slower
	public static float auto_move_animation_time  = 0.3f;
	
	//key for sceneObjects
	public static string sceneObjectFile = "sceneObjectsFile.txt";
	
	public static int indexGameOver_5 = 5;
	public static int add_4gems = 4;
	public static int add_50coins = 50;
	
	public static string ApplovinSdkKey = "YOUR_APPLOVIN_SDK_KEY";
	public static string Admob_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string unityAds_1Gem = "earn1Gem";
	public static string unityAds_100Coins = "earn100Coins";
	public static string unityAds_IOSGameID = "YOUR_UNITY_ADS_IOS_GAME_ID";
	public static string unityAds_AndroidGameID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
	public static bool shareBonus = false;
	public static bool isProVersion = false;
	public static string gameurl = "https://play.google.com/store/apps/details?id=com.fenroza.fcf";
	public static int NUMBER_CITY = 4;
	//days as current_level counts them
	public static int L1D1 = 0, L2D1 = 1, L3D1 = 2, L4D1 = 3, L5D1 = 4, L6D1 = 5, L7D1 = 6, L8D1 = 7, L9D1 = 8, L10D1 = 9, L11D1 = 10;
	//cities as current_city counts them
	public static int PARIS = 1, NEW_YORK = 2, TOKYO = 3, DUBAI = 4, BAHAMAS = 5, LONDON = 6, ROME = 7;
	
	//day menu
	public static List<string> foodItem()
	{
		// A new list is built on each call, so a caller may change it without affecting later
		// calls.
		List<string> activeItem = new List<string>();
		activeItem.Add ("Meat");
		activeItem.Add ("Meat1");
		activeItem.Add ("Lectuce");
		activeItem.Add ("Cheese");
		activeItem.Add ("Tomato");
		activeItem.Add ("Cucumber");
		activeItem.Add ("Buns");
		return activeItem;
	}

	public static float totalWashDistance =100.0f;
	
	/// <summary>
	/// Shows the rating popup on a schedule read from a plist string saved under the Ratting tag.
	/// Once the isRating flag is saved as true, it returns at once and never prompts again.
	/// </summary>
	public static void showCustomRate(int indexGameover)
	{
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRating"))
		{
			Debug.Log("indexGameover:"+ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=isRating"));
			if(ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=isRating"))
			{
				return ;
			}
		}
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=Ratting"))
		{
			Dictionary<string,object> ratingConfig=(Dictionary<string,object>)Plist.readPlistSource(ES2.Load<string>(GamePublic.sceneObjectFile+"?tag=Ratting"));
			Debug.Log("indexGameOver:"+indexGameover+" == "+ratingConfig["rateCounter1"].ToString());
			// Both counters are parsed with int.Parse and then used as divisors below, so the
			// plist must hold nonzero whole numbers.
			int rateCounter1=int.Parse(ratingConfig["rateCounter1"].ToString());
			int rateCounter2=int.Parse(ratingConfig["rateCounter2"].ToString());
			// With rateCounter1=3 and rateCounter2=5, game overs 3 and 6 prompt (up to 2*3 and
			// multiples of 3), then 11, 16, 21 prompt because (index-6)%5 is 0.
			if(indexGameover<=2*rateCounter1)
			{
				// CanRate_ must be exactly "YES"; any other value turns every prompt off.
				if(indexGameover%rateCounter1==0&&ratingConfig["CanRate_"].ToString()=="YES")
				{
					showRate();
				}
			}
			else
			{
				if((indexGameover-2*rateCounter1)%rateCounter2==0&&ratingConfig["CanRate_"].ToString()=="YES")
				{
					showRate();
				}
			}
		}
	}
	public static void showRate()
	{
		Debug.Log("show rate");
		// The popup is parented under the first active object named Panel, so one must exist in
		// the scene when this runs.
		GameObject thisPrefab = Instantiate(Resources.Load("Prefab/RatingMenu"),Vector3.one,Quaternion.identity) as GameObject;
		GameObject containerObject = GameObject.Find("Panel");
		thisPrefab.transform.parent = containerObject.transform;
		thisPrefab.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		// Assigning transform.parent keeps the world transform, so local scale and position are
		// reset afterwards to place the popup inside the panel.
		thisPrefab.transform.localPosition = Vector3.one;
		thisPrefab.SetActive (true);
	}
	// Pop up the confirm window to user know about the price of item
	public static GameObject showConfirmtionPopup(string namePowerup = "",string price = "",bool isCoin = false){
		GameObject thisPrefab = Instantiate(Resources.Load("Prefab/ConfirmPopup"),Vector3.one,Quaternion.identity) as GameObject;
		ConfirmPopupControler confirmPopupControler = thisPrefab.GetComponent<ConfirmPopupControler>();
		confirmPopupControler.title.text = namePowerup;
		confirmPopupControler.price.text = price;
		// Only one currency icon is shown: the coin when isCoin is true, otherwise the gem.
		if(isCoin){
			confirmPopupControler.iconCoin.SetActive(true);
			confirmPopupControler.iconGem.SetActive(false);
		}else{
			confirmPopupControler.iconCoin.SetActive(false);
			confirmPopupControler.iconGem.SetActive(true);
		}
		GameObject containerObject = GameObject.Find("Panel");
		thisPrefab.transform.parent = containerObject.transform;
		thisPrefab.transform.localScale = new Vector3(1f,1f,1f);
		thisPrefab.transform.localPosition = Vector3.one;
		thisPrefab.SetActive (true);
		
		return thisPrefab;
	}
	
	//show popup done training 
	public static void showDoneTrainingPopup(long coins,long gems){
		Debug.Log("Chay den day ko?????");
		GameObject thisPrefab = Instantiate(Resources.Load("Prefab/DoneTrainingPopup"),Vector3.one,Quaternion.identity) as GameObject;
		GameObject labelObject=thisPrefab.transform.FindChild("LableCoins").gameObject;
		UILabel label=labelObject.GetComponent<UILabel>();
		label.text=string.Format("You have:{0} coins and {1} gems.",coins,gems);
		
		GameObject containerObject = GameObject.Find("Panel");
		thisPrefab.transform.parent = containerObject.transform;
		thisPrefab.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		thisPrefab.transform.localPosition = Vector3.one;
		thisPrefab.SetActive (true);
	}
	
	/// <summary>
	/// Returns an ArrayList holding a single recipe list of six ingredients.
	/// </summary>
	public static ArrayList bakeryFomula()
	{
		ArrayList bakeryFomula=new ArrayList();
		
		//order 1st and 2nd
		List<string> f1=new List<string>();
		f1.Add("Meat");	f1.Add("Lectuce");
		f1.Add("Cheese"); f1.Add("Meat1");f1.Add("Cucumber");f1.Add("Tomato");
		bakeryFomula.Add(f1);
		
		return bakeryFomula;
	}
	
	//get food
	public static GameObject getFood()
	{
		// The prefab is renamed to its tag name, dropping Unity's "(Clone)" suffix, so later
		// lookups by name match the food names.
		string tagname=getFoodInLevel(current_level);
		GameObject obj= Instantiate(Resources.Load("Prefab/"+tagname),Vector3.zero,Quaternion.identity)as GameObject;
		obj.name=tagname;
		return obj;
	}
	public static GameObject getDrink()
	{
		// Roughly half the calls return null, so callers must handle no drink.
		string[] Drinks=getDrinkInLevel(current_level);
		
		// Range with ints excludes the top, so with 3 drinks it gives 0 to 5: 0 to 2 spawn a drink
		// and 3 to 5 return null.
		int randomDrink=UnityEngine.Random.Range(0,Drinks.Length*2);
		
		if(randomDrink>Drinks.Length-1)
		{
			return null;
		}
		return Instantiate(Resources.Load("Prefab/"+Drinks[randomDrink]),Vector3.zero,Quaternion.identity)as GameObject;
	}
	#region yukon
	
	public static void requestProductKit()
	{
	}
	
	//get the dept that will be bring product to storage
	public static int getDeptOfFoodTag(string tag)
	{
		// Unknown tags such as Bakery3 or a soup keep -1; Meat and Meat1 share the same value.
		int dept=-1;
		switch(tag)
		{
		case "Bakery1":dept=101;break;
		case "Bakery2":dept=110;break;
		case "Meat"	:dept=102;break;
		case "Meat1":dept=102;break;
		case "Lectuce"	:dept=103;break;
		case "Cheese":dept=107;break;		
		case "Tomato":dept=105;break;
		case "Cucumber":dept=106;break;
		}
		
		return dept;
	}
	
	//get goal between day
	public static int getGoalInlevel()
	{
		UnityEngine.Debug.Log("current_level:"+current_level);
		// Day 0 needs 20; any later day needs 60 plus 20 per level, so level 3 needs 120.
		if(current_level==0)
			return 20;
		else
			return 60+20*current_level;
	}
	/// <summary>
	/// Chooses a category first and then an item inside it, so short categories weigh more per
	/// item.
	/// </summary>
	public static string getFoodInLevel(int level)
	{
		// Range(0,3) yields 0, 1 or 2, so one of the three cases always assigns the array.
		int j=UnityEngine.Random.Range(0,3);
		string[] Buns=null;
		switch(j)
		{
		case 0:
			Buns=getBunsInLevel(level);
			break;
		case 1:
			Buns=getSoupInLevel(level);
			break;
		case 2:
			Buns=getSaladInLevel(level);
			break;
		}
		
		// In city 1 each soup has a 1/3 × 1/2 = 1/6 chance, while each of the four bakery items
		// has 1/3 × 1/4 = 1/12.
		return Buns[UnityEngine.Random.Range(0,Buns.Length)];
	}
	
	//get drink in this day
	public static List<string> activeDrinkInLevel()
	{
		// Each branch builds a fresh list, and each city adds drinks to the one before; cities 4
		// and up match city 3.
		if(current_city==1)
		{
			List<string> activeDrinkInLevel=new List<string>();
			activeDrinkInLevel.Add("Coffe");
			activeDrinkInLevel.Add("Bottle");
			activeDrinkInLevel.Add("Cocacola");
			
			return activeDrinkInLevel;
			
		}
		else if(current_city==2)
		{
			List<string> activeDrinkInLevel=new List<string>();
			activeDrinkInLevel.Add("Coffe");
			activeDrinkInLevel.Add("Bottle");
			activeDrinkInLevel.Add("Cocacola");
			activeDrinkInLevel.Add("Milk");
			
			return activeDrinkInLevel;
		}
		else if(current_city==3)
		{
			List<string> activeDrinkInLevel=new List<string>();
			activeDrinkInLevel.Add("Coffe");
			activeDrinkInLevel.Add("Bottle");
			activeDrinkInLevel.Add("Cocacola");
			activeDrinkInLevel.Add("Milk");
			activeDrinkInLevel.Add("Fruit");
			return activeDrinkInLevel;
		}
		else if(current_city>=4)
		{
			List<string> activeDrinkInLevel=new List<string>();
			activeDrinkInLevel.Add("Coffe");
			activeDrinkInLevel.Add("Bottle");
			activeDrinkInLevel.Add("Cocacola");
			activeDrinkInLevel.Add("Milk");
			activeDrinkInLevel.Add("Fruit");
			return activeDrinkInLevel;
		}
		// A current_city below 1 matches no branch and gets an empty list.
		return new List<string>();
	}
	
	//get food in this day
	public static List<string> activeFoodInlevel()
	{
		// The ingredient set grows by city: city 1 has four items, city 2 adds Meat1, city 3 adds
		// Tomato, and 4 and up add Cucumber.
		if(current_city==1)
		{
			List<string> activeFoodInlevel=new List<string>();
			activeFoodInlevel.Add("Meat");
			activeFoodInlevel.Add("Lectuce");
			activeFoodInlevel.Add("Cheese");
			activeFoodInlevel.Add("Buns");
			return activeFoodInlevel;
		}
		else if(current_city==2)
		{
			List<string> activeFoodInlevel=new List<string>();
			activeFoodInlevel.Add("Meat");
			activeFoodInlevel.Add("Lectuce");
			activeFoodInlevel.Add("Cheese");
			activeFoodInlevel.Add("Buns");
			activeFoodInlevel.Add("Meat1");
			return activeFoodInlevel;
		}
		else if(current_city==3)
		{
			List<string> activeFoodInlevel=new List<string>();
			activeFoodInlevel.Add("Meat");
			activeFoodInlevel.Add("Lectuce");
			activeFoodInlevel.Add("Cheese");
			activeFoodInlevel.Add("Buns");
			activeFoodInlevel.Add("Meat1");
			activeFoodInlevel.Add("Tomato");
			return activeFoodInlevel;
		}
		else if(current_city>=4)
		{
			List<string> activeFoodInlevel=new List<string>();
			activeFoodInlevel.Add("Meat");
			activeFoodInlevel.Add("Lectuce");
			activeFoodInlevel.Add("Cheese");
			activeFoodInlevel.Add("Buns");
			activeFoodInlevel.Add("Meat1");
			activeFoodInlevel.Add("Tomato");
			activeFoodInlevel.Add("Cucumber");
			return activeFoodInlevel;
		}
		return new List<string>();
	}
	
	/// <summary>
	/// The result depends only on current_city; the level argument does not change it.
	/// </summary>
	public static string[] getBunsInLevel(int level)
	{
		if(current_city==1)
		{
			return new string[]{"Bakery1","Bakery2","Bakery3","Bakery4"};
		}
		else if(current_city==2)
		{
			return new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5"};
		}
		else if(current_city==3)
		{
			return new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5","Bakery6","Bakery7","Bakery9"};
		}
		else if(current_city>=4)
		{
			return new string[]{"Bakery1","Bakery2","Bakery3","Bakery4","Bakery5","Bakery6","Bakery7","Bakery8","Bakery9"};
		}
		// Only a current_city below 1 reaches this two-item list.
		return new string[]{"Bakery1","Bakery2"};
	}
	public static string[] getSaladInLevel(int level)
	{
		if(current_city==1)
		{
			return new string[]{"Salad1","Salad2","Salad3"};
		}
		else if(current_city==2)
		{
			return new string[]{"Salad1","Salad2","Salad3"};
		}
		else if(current_city==3)
		{
			return new string[]{"Salad1","Salad2","Salad3","Salad4"};
		}
		else if(current_city>=4)
		{
			return new string[]{"Salad1","Salad2","Salad3","Salad4","Salad5","Salad6"};
		}
		// Only a current_city below 1 reaches this five-item list.
		return new string[]{"Salad1","Salad2","Salad3","Salad4","Salad5"};
	}
	public static string[] getSoupInLevel(int level)
	{
		// Soup is the same two items in every city.
		return new string[]{"Batnho-smallsoup","Batnho-bigsoup"};
		
	}
	/// <summary>
	/// These arrays feed getDrink. For cities 3 and up they hold Fruit but not Milk, unlike the
	/// lists from activeDrinkInLevel.
	/// </summary>
	public static string[] getDrinkInLevel(int level)
	{
		if(current_city==1)
		{
			return new string[]{"Coffe","Bottle","Cocacola"};
		}
		else if(current_city==2)
		{
			return new string[]{"Coffe","Bottle","Cocacola","Milk"};
		}
		else if(current_city==3)
		{
			return new string[]{"Coffe","Bottle","Cocacola","Fruit"};
		}
		else if(current_city>=4)
		{
			return new string[]{"Coffe","Bottle","Cocacola","Fruit"};
		}
		// For a current_city below 1, getDrink gets this empty array: Range(0,0) returns 0, 0 is
		// greater than -1, and it returns null.
		return new string[]{};
	}
	#endregion
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Levels 0 to 8 advance by one before a scene loads. At 9 the level is left as is and the
	/// world scene opens.
	/// </summary>
	public static void nextDay()
	{
		if(current_level<9)
		{//goto the next level if not at the end
			current_level=current_level+1;
			// Going from 4 to 5 opens the Washing scene instead of gameplay; going from 8 to 9
			// still loads GamePlay.
			if(current_level==5)
				Application.LoadLevel("Washing");
			else
				Application.LoadLevel("GamePlay");
		}
		else{
			Application.LoadLevel("WorldScene");
		}
	}
	/// <summary>
	/// Pads both parts to two digits: 125.7 gives Floor(2.095)=2 and Floor(5.7)=5, so the result is
	/// "02:05".
	/// </summary>
	public static string convertTimeToHumanReading(float timeLeft){
		string minutes = Mathf.Floor(timeLeft / 60).ToString("00");
		string seconds = Mathf.Floor(timeLeft % 60).ToString("00");
		return minutes+":"+seconds;
	}
	/// <summary>
	/// Returns 0 when the key is missing; the key ends with selectProfile as it is.
	/// </summary>
	public static long getGems()
	{
		//Get gem
		long totalGem=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile))
		{
			totalGem=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile);
		}
		return totalGem;
	}
	public static long getCoins()
	{
		//Get money
		long totalMoney=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile))
		{
			totalMoney=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile);
		}
		
		return totalMoney;
	}
	/// <summary>
	/// Profile 0 uses no suffix and profile n uses the digits of n. When selectProfile holds that
	/// same text, the result matches getGems.
	/// </summary>
	public static long getGemsByProfile(int profile)
	{
		string profileSuffix=string.Empty;
		if(profile==0)
			profileSuffix="";
		else
			profileSuffix=profile+"";
		//Get gem
		long totalGem=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalGem"+profileSuffix))
		{
			totalGem=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalGem"+profileSuffix);
		}
		return totalGem;
	}
	public static long getCoinsByProfile(int profile)
	{
		//Get money
		string profileSuffix=string.Empty;
		if(profile==0)
			profileSuffix="";
		else
			profileSuffix=profile+"";
		long totalMoney=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalMoney"+profileSuffix))
		{
			totalMoney=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalMoney"+profileSuffix);
		}
		
		return totalMoney;
	}
	public static long getStarsByProfile(int profile)
	{
		string profileSuffix=string.Empty;
		if(profile==0)
			profileSuffix="";
		else
			profileSuffix=profile+"";
		long totalStar=0;
		// Sums the stars of levels 10..49, cities 1..4. A level with no saved key adds 0.
		for(int i=10;i<50;i++)
		{
			//get star at this level
			if(ES2.Exists(GamePublic.sceneObjectFile+ "?tag=totalStar"+i+profileSuffix))
			{
				totalStar=totalStar+ES2.Load<int>(GamePublic.sceneObjectFile+ "?tag=totalStar"+i+profileSuffix);
			}
		}
		return totalStar;
	}
	/// <summary>
	/// Read, add, then save, so a negative argument lowers the stored total by that amount. A
	/// missing key starts from 0.
	/// </summary>
	public static void addGems(long gems)
	{
		//Get gem
		long totalGem=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile))
		{
			totalGem=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile);
		}
		totalGem+=gems;
		ES2.Save(totalGem,GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile);
		
		// After saving, every active object tagged BuyContainer must carry BuyContainerManager,
		// since each one is told to refresh its gem display.
		GameObject[] gameobject = GameObject.FindGameObjectsWithTag("BuyContainer");
		
		foreach(GameObject obj in gameobject)
		{
			if(obj)
			{
				BuyContainerManager script = obj.GetComponent<BuyContainerManager>();
				script.updateGems();
				FbDebug.Log("Bao nhieu phat day.................update di....");
			}
		}
	}
	/// <summary>
	/// Same read, add and save flow as addGems, but on the totalMoney key, and it refreshes the
	/// coin display.
	/// </summary>
	public static void addCoins(long coins)
	{
		//Get money
		long totalCoin=0;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile))
		{
			totalCoin=ES2.Load<long>(GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile);
		}
		totalCoin+=coins;
		ES2.Save(totalCoin,GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile);
		GameObject[] gameobject = GameObject.FindGameObjectsWithTag("BuyContainer");
		
		foreach(GameObject obj in gameobject)
		{
			if(obj)
			{
				BuyContainerManager script = obj.GetComponent<BuyContainerManager>();
				script.updateCoins();
			}
		}
	}
	/// <summary>
	/// Requires the UI Root/Camera/Panel path to exist; the panel is reset to unit scale at the
	/// parent's origin after parenting.
	/// </summary>
	public static void openCoinPanel()
	{
		GameObject store = Instantiate(Resources.Load("Prefab/CoinPanel"), Vector3.zero,Quaternion.identity) as GameObject;
		GameObject cameraObject = GameObject.Find("UI Root/Camera/Panel");
		store.transform.parent=cameraObject.transform;
		store.SetActive(true);
		store.transform.localScale=Vector3.one;
		store.transform.localPosition = Vector3.zero;
	}
	public static void openGemPanel()
	{
		GameObject store = Instantiate(Resources.Load("Prefab/GemPanel"), Vector3.zero,Quaternion.identity) as GameObject;
		GameObject cameraObject = GameObject.Find("UI Root/Camera/Panel");
		store.transform.parent=cameraObject.transform;
		store.SetActive(true);
		store.transform.localScale=Vector3.one;
		store.transform.localPosition = Vector3.zero;
	}


	/// <summary>
	/// City "1" is always open. Other cities count as open only if updateCityActive has saved their
	/// flag for the current profile.
	/// </summary>
	public static bool isActiveCity(string cityID)
	{
		if(cityID=="1")
			return true;
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+GamePublic.selectProfile))
		{
			return ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+GamePublic.selectProfile);
		}
		return false;
	}
	
	/// <summary>
	/// Writes to the same key isActiveCity reads, so calling it with a city id and the same
	/// selectProfile opens that city.
	/// </summary>
	public static void updateCityActive(string cityID)
	{
		ES2.Save<bool>(true,GamePublic.sceneObjectFile+"?tag=lastActiveCity-"+cityID+""+GamePublic.selectProfile);
	}
	
	/// <summary>
	/// Does nothing when ads are removed or the pro flag is set.
	/// </summary>
	public static void showRandomFullScreenAds()
	{
		if(isRemoveAds == true || isProVersion)
			return;
		
		Debug.Log ("DPI: " + Screen.dpi);
		// loadAdFirst only moves from false to true here, once either network reports a ready
		// interstitial.
		if (!loadAdFirst) {
			if (AppLovin.HasPreloadedInterstitial () || ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
				loadAdFirst = true;
			}
		}
		// Range(0,2) gives 0 or 1 with equal odds, so AppLovin and AdMob each get half the calls.
		int random = UnityEngine.Random.Range (0, 2);
		if (random == 1) {
			AppLovin.ShowInterstitial ();
		} else {
			// interstitial is only created in preloadAd, so that must have run before this branch
			// is reached.
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
		}
	}

	/// <summary>
	/// Shows the AdMob interstitial if it is ready, then calls preloadAd, which replaces it with a
	/// new request for the next show.
	/// </summary>
	public static void showAdsMod(){
		if(isRemoveAds == true || isProVersion)
			return;
		Debug.Log("show  Adsmod");
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		preloadAd ();
	}
	/// <summary>
	/// Calls AppLovin's show without checking for a preloaded ad, then preloads again for the next
	/// call.
	/// </summary>
	public static void showApplovin(){
		if(isRemoveAds == true || isProVersion)
			return;
		AppLovin.ShowInterstitial ();
		Debug.Log("show AppLovin");
		
		preloadAd ();
	}
	
	/// <summary>
	/// Each call sets up the AppLovin SDK again and makes a new InterstitialAd, dropping the
	/// previous one, then sends a fresh load request.
	/// </summary>
	public static void preloadAd(){
		AppLovin.SetSdkKey (ApplovinSdkKey);
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
		// AdMod
		interstitial = new InterstitialAd(Admob_ID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	/// <summary>
	/// Delays are in seconds; each call to getRandomMessage draws on its own, so two notifications
	/// can carry the same text.
	/// </summary>
	public static void localNotifyMessage()
	{
		//1 day
		EtceteraAndroid.scheduleNotification(86400,"",getRandomMessage(),"","",-1);
		//3 days
		EtceteraAndroid.scheduleNotification(259200,"",getRandomMessage(),"","",-1);
		//7 days
		EtceteraAndroid.scheduleNotification(604800,"",getRandomMessage(),"","",-1);
		//14 days
		EtceteraAndroid.scheduleNotification(1209600,"",getRandomMessage(),"","",-1);
		//1 months
		EtceteraAndroid.scheduleNotification(2592000,"",getRandomMessage(),"","",-1);
		//40 days
		EtceteraAndroid.scheduleNotification(3456000,"",getRandomMessage(),"","",-1);
		//50 days
		EtceteraAndroid.scheduleNotification(4320000,"",getRandomMessage(),"","",-1);
	}
	public static string getRandomMessage()
	{
		return localNotify[UnityEngine.Random.Range(0,localNotify.Length)];
	}
	
	/// <summary>
	/// Posts through IOSSocialManager's singleton, which must exist when this runs.
	/// </summary>
	public static void shareFB()
	{
		IOSSocialManager.instance.FacebookPost ("Check out this Awesome Game - " + gameurl, null);
	}
	
	/// <summary>
	/// Tries four game-over or wrong-order parents in a fixed order and uses the first one found.
	/// </summary>
	public static void openMyRestPanel()
	{
		GameObject myRest = Instantiate(Resources.Load("Prefab/MyRestaurantPanel"), Vector3.zero,Quaternion.identity) as GameObject;
		GameObject cameraObject = GameObject.Find("UI Root/Camera/Panel/Panel/GameOverPrefab(Clone)");
		if(cameraObject)
		{
			myRest.transform.parent=cameraObject.transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)"))
		{
			myRest.transform.parent=GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)").transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)"))
		{
			myRest.transform.parent=GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)").transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)"))
		{
			myRest.transform.parent=GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)").transform;
		}
		// If no candidate exists, the panel stays at the scene root and the local reset below
		// applies in world space.
		myRest.SetActive(true);
		myRest.transform.localScale=Vector3.one;
		myRest.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Uses the same parent order as openMyRestPanel. The prefab is a different one, and it goes
	/// unparented when no candidate is found.
	/// </summary>
	public static void openPowerPanel()
	{
		GameObject store = Instantiate(Resources.Load("Prefab/PowerPanel"), Vector3.zero,Quaternion.identity) as GameObject;
		GameObject cameraObject = GameObject.Find("UI Root/Camera/Panel/Panel/GameOverPrefab(Clone)");
		if(cameraObject)
		{
			store.transform.parent=cameraObject.transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)"))
		{
			store.transform.parent=GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)").transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)"))
		{
			store.transform.parent=GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)").transform;
		}else if(GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)"))
		{
			store.transform.parent=GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)").transform;
		}
		store.SetActive(true);
		store.transform.localScale=Vector3.one;
		store.transform.localPosition = Vector3.zero;
	}
}
