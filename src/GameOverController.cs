/*
 * Handles the game-over screen, using the static fields on GamePublic as its shared state. On
 * start it sets the game state to GameOver and sends Unity Analytics custom events for certain
 * city and level values. Its public methods then spawn the restaurant prefab under whichever
 * result panel exists, reload a scene by level, or set the three star textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;


public class GameOverController : MonoBehaviour {
	public UILabel moneyEarner;
	public UILabel expenses;
	public UILabel profit;
	public UILabel bestProfit;
	public UILabel totalMoney;
	public UITexture LabelMessage;
	public GameObject topPanel;
	public GameObject myRestaurantPrefab;
	public WorldSceneController sceneCtrller;
	// Use this for initialization
	void Start () {
		GamePublic.currentState = GamePublic.GameState.GameOver;
		
		// City 1 at level 0 is the only case that also writes the event name to the debug log.
		if( GamePublic.current_city  == 1 && GamePublic.current_level == 0)
		{
			string eventName = "Finish day1 Level 1";
			IDictionary<string, object> parameter = new Dictionary<string, object>();
			parameter.Add("potions", 1);
			UnityAnalytics.CustomEvent(eventName, parameter);
			Debug.Log(eventName);
		}
		
		if( GamePublic.current_city  == 1 && GamePublic.current_level == 1)
		{
			string eventName = "Finish day 2 Level 1";
			IDictionary<string, object> parameter = new Dictionary<string, object>();
			parameter.Add("potions", 1);
			UnityAnalytics.CustomEvent(eventName, parameter);
		}
		
		if( GamePublic.current_city  == 1 && GamePublic.current_level == 9)
		{
			string eventName = "Finish day 9 Level 1";
			IDictionary<string, object> parameter = new Dictionary<string, object>();
			parameter.Add("potions", 1);
			UnityAnalytics.CustomEvent(eventName, parameter);
		}
		
		// This matches level 9 in any city, so city 1 at level 9 sends both this event and the one
		// above.
		if( GamePublic.current_level == 9)
		{
			string eventName = "Finish day 9";
			IDictionary<string, object> parameter = new Dictionary<string, object>();
			parameter.Add("potions", 1);
			UnityAnalytics.CustomEvent(eventName, parameter);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void nextLevel()
	{
		GameObject nexPrefab = Instantiate(myRestaurantPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// The four panel paths are tried in order, and the first that exists becomes the parent.
		// If none exists, the prefab stays at the scene root. The names must match exactly,
		// including the "(Clone)" suffix.
		if( GameObject.Find("UI Root/Camera/Panel/Panel/GameOverPrefab(Clone)") )
		{
			nexPrefab.transform.parent = GameObject.Find("UI Root/Camera/Panel/Panel/GameOverPrefab(Clone)").transform;
		}
		else if( GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)") )
		{
			nexPrefab.transform.parent = GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)").transform;
		}
		else if( GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)") )
		{
			nexPrefab.transform.parent = GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)").transform;
		}
		else if( GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)") )
		{
			nexPrefab.transform.parent = GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)").transform;
		}
		
		nexPrefab.SetActive(true);
		// Scale and position are set after parenting, so they apply in the parent's local space.
		nexPrefab.transform.localScale = Vector3.one;
		nexPrefab.transform.localPosition = Vector3.zero;
	}
	
	public void onRestart()
	{
		Debug.Log ("cLeveL:" + GamePublic.current_level);
		// Level 5 loads the Washing scene instead of GamePlay.
		if (GamePublic.current_level != 5) {
			Application.LoadLevel ("GamePlay");
		} else {
			Application.LoadLevel ("Washing");   
		}
	}
	
	public void onGoToMenuScene()
	{
		Application.LoadLevel ("Menu");
	}

	/// <summary>
	/// Shows that many full stars on Star1..Star3 and the rest empty, as the stage panel does.
	/// </summary>
	public void updateScreenStar(int star)
	{
		for (int i = 1; i <= 3; i++) {
			// Needs direct children named Star1 to Star3, each with a UITexture.
			UITexture starTexture = transform.FindChild ("Star" + i).GetComponent<UITexture> ();
			// For star = 2, Star1 and Star2 are full and Star3 is empty. A value of 0 or less
			// leaves all three empty, and anything above 3 fills all three.
			starTexture.mainTexture = (Texture) Resources.Load(i <= star ? "WorldScene/star" : "WorldScene/star-none", typeof(Texture));
		}
	}
}
