/*
 * Runs a timed dish-washing mini game driven by pan gestures. The player drags a random dirty dish
 * from the pile into the wash area and scrubs it with a wash tool until the drag distance reaches
 * a threshold. The clean dish is then dragged onto a stacking area, which counts one quest. Start
 * sets the target and pauses the game behind two help screens; nextHelp starts the clock, Update
 * counts it down, and gameOver shows either a failure panel or rewards saved through ES2.
 * currentSelectObject, washObject and completeWashObject carry the drag state between the two
 * gesture handlers.
 */
using UnityEngine;
using System;

public class WashingController : MonoBehaviour {
	public GameObject voinuoc_wash;
	public GameObject voinuoc_normal;
	public GameObject batdiaban;

	public GameObject currentSelectObject;
	public GameObject panelSelect;
	public GameObject panelWash;
	public GameObject containerWash;
	/// <summary>
	/// The dish currently in the wash area, or null when the area is empty. Its name selects which
	/// clean and stacked prefabs are loaded.
	/// </summary>
	GameObject washObject=null;
	public GameObject containerComplete;
	
	public GameObject DiaContainer;
	public GameObject BattoContainer;
	public GameObject BatnhoContainer;

	public UILabel timeLabel;
	public UILabel counterLabel;
	public float timeLeft;
	/// <summary>
	/// True once the dish in the wash area has been scrubbed clean and is waiting to be dragged to
	/// containerComplete.
	/// </summary>
	bool completeWashObject=false;

	public int totalQuest;
	public int currentQuest;

	public int currentHelpIndex;
	public GameObject help1;
	public GameObject help2;

	public UILabel questLabel;

	//vẩn đục nước rửa
	public float washDistance=0;

	public AudioClip soundTap;
	public AudioClip dishWash;
	 // Use this for initialization
	void Start () {
		// Stays paused until the second nextHelp call, so Update does not count down while the
		// help screens are shown.
		GamePublic.currentState = GamePublic.GameState.GamePause;

		timeLeft = 60; //60 giay
		currentQuest = 0;
		counterLabel.text = currentQuest+"";

		currentHelpIndex = 0;
		help1.SetActive (true);
		string quest = string.Format ("Mini game {0} \n Clean {1} in 1 minute", GamePublic.current_city,GamePublic.current_city*5+10);
		// The target grows by five per city. For example, city 2 needs 2*5+10 = 20 dishes.
		totalQuest =GamePublic.current_city*5+10;
	
		questLabel.text = quest;
	}

	public void showTitleAnimation()
	{
		// Places a TitlePanel instance under UI Root/Camera/Panel at unit scale, 540 units below
		// the centre.
		GameObject h = UnityEngine.Object.Instantiate (Resources.Load ("Prefab/TitlePanel"), Vector3.zero, Quaternion.identity) as GameObject;
		GameObject parent = GameObject.Find ("UI Root/Camera/Panel");
		h.transform.parent = parent.transform;
		h.SetActive (true);
		h.transform.localScale = Vector3.one;
		h.transform.localPosition = new Vector3 (0, -540, 0);

	}
	// Update is called once per frame
	void Update () {
		// Once gameOver sets the state to GameOver, this check stops the countdown, so gameOver is
		// not called again on later frames.
		if (GamePublic.currentState == GamePublic.GameState.GameRunning) {
			timeLeft-=Time.deltaTime;
			if(timeLeft <=0)
			{
				gameOver();
			}
			else
			{
				timeLabel.text=GamePublic.convertTimeToHumanReading(timeLeft);
			}
		}
	
	}

	public void showPauseMenu()
	{
		// Same placement as the title panel, but centred.
		GameObject h = UnityEngine.Object.Instantiate (Resources.Load ("Prefab/PauseMenu"), Vector3.zero, Quaternion.identity) as GameObject;
		GameObject parent = GameObject.Find ("UI Root/Camera/Panel");
		h.transform.parent = parent.transform;
		h.SetActive (true);
		h.transform.localScale = Vector3.one;
		h.transform.localPosition = new Vector3 (0, 0, 0);
	}


	public void nextHelp()
	{
		// The first call swaps help1 for help2. The second destroys both, starts the game and
		// shows the title panel. Later calls only raise the index.
		currentHelpIndex ++;
		if (currentHelpIndex == 1) {
			help1.SetActive(false);
			help2.SetActive(true);		
		}else if(currentHelpIndex == 2)
		{
			AudioClip sound = (AudioClip)Resources.Load ("Sound/click", typeof(AudioClip));
			NGUITools.PlaySound (sound);

			Destroy(help1);
			Destroy(help2);
			GamePublic.currentState = GamePublic.GameState.GameRunning;
			showTitleAnimation();

		}
		
	}

	public void gameOver()
	{
		GamePublic.currentState = GamePublic.GameState.GameOver;
		Debug.Log ("SO LAN DUA DC:" + currentQuest);
		Debug.Log ("TOTAL SO LAN DUA DC:" + totalQuest);
		// Falling short of totalQuest shows the wrong-game panel with no reward. Reaching it pays
		// 10 coins per dish, so 20 dishes earn 200.
		if (currentQuest < totalQuest) {
			GameObject h = UnityEngine.Object.Instantiate (Resources.Load ("Prefab/GameWrong"),Vector3.one, Quaternion.identity) as GameObject;
			GameObject parent = GameObject.Find ("Panel");
			h.transform.parent = parent.transform;
			h.transform.localScale = new Vector3(.9f,.9f,.9f);
			h.transform.localPosition =Vector3.one;
			h.SetActive (true);
		}else{
			
			GamePublic.addCoins(currentQuest*10);
			GameObject h = UnityEngine.Object.Instantiate (Resources.Load ("Prefab/GameOverPrefab"),Vector3.one, Quaternion.identity) as GameObject;
			GameObject parent = GameObject.Find ("Panel");
			h.transform.parent = parent.transform;
			h.transform.localScale = new Vector3(.7f,.7f,.7f);
			h.transform.localPosition =Vector3.one;
			h.SetActive (true);
			GameOverController overController = h.transform.GetComponent<GameOverController>();
			overController.moneyEarner.text = (currentQuest*10)+"";

			// No expenses apply here, so profit and total money both equal the earnings.
			overController.expenses.text = 0+"";
			overController.profit.text = (currentQuest*10)+"";

			int current_profit = currentQuest*10;
			// The best-profit key combines level and city as level + 10 * city, so level 3 in city
			// 2 gives bestProfit23, with no profile suffix. The label then shows the larger of the
			// stored and current profit, and only a higher profit is written back.
			if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=bestProfit"+(GamePublic.current_level+10*GamePublic.current_city)))
			{
				int best_profit = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=bestProfit"+(GamePublic.current_level+10*GamePublic.current_city));
				if(current_profit > best_profit)
				{
					ES2.Save(current_profit,GamePublic.sceneObjectFile+"?tag=bestProfit"+(GamePublic.current_level+10*GamePublic.current_city));
				}else
				{
					current_profit = best_profit;
				}
			}else
			{
				ES2.Save(current_profit,GamePublic.sceneObjectFile+"?tag=bestProfit"+(GamePublic.current_level+10*GamePublic.current_city));
			}
			overController.bestProfit.text = (current_profit)+"";

			overController.totalMoney.text = (currentQuest*10)+"";

			//tinh so sao
			
			int totalStar = 1;
						if (currentQuest >= 15 && currentQuest <25) {
								totalStar = 1;
						}
						if (currentQuest >= 25 && currentQuest<35) {
								totalStar = 2;
						}
						if (currentQuest >= 35) {
								totalStar = 3;
						}
			
			
			// Stars are kept per profile and are only raised by a later run, never lowered.
			if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalStar"+(GamePublic.current_level+10*GamePublic.current_city)+GamePublic.selectProfile))
			{
				int totalStarOld = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=totalStar"+(GamePublic.current_level+10*GamePublic.current_city)+GamePublic.selectProfile);
				if(totalStarOld< totalStar)
				{
					ES2.Save(totalStar,GamePublic.sceneObjectFile+"?tag=totalStar"+(GamePublic.current_level+10*GamePublic.current_city)+GamePublic.selectProfile);
				}
			}else
			{
				ES2.Save(totalStar,GamePublic.sceneObjectFile+"?tag=totalStar"+(GamePublic.current_level+10*GamePublic.current_city)+GamePublic.selectProfile);
			}
						
			overController.updateScreenStar(totalStar);
			
			// Unlocks the next day by using level + 1 in the key. For example, level 3 in city 2
			// writes lastDayUnlock24 plus the profile suffix = true.
			if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1+10*GamePublic.current_city)+GamePublic.selectProfile))
			{
				// An existing false entry is changed to true; an entry that is already true is
				// left alone.
				bool isOpen = ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1+10*GamePublic.current_city)+GamePublic.selectProfile);
				if(!isOpen)
				{
					ES2.Save(true,GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1+10*GamePublic.current_city)+GamePublic.selectProfile);
					
				}
			}else
			{
				ES2.Save(true,GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1+10*GamePublic.current_city)+GamePublic.selectProfile);
			}			
			Debug.Log("ll:"+(GamePublic.current_level+10*GamePublic.current_city));
			GamePublic.showRandomFullScreenAds();
			Debug.Log ("TOTAL Star:" + totalStar);
		}
	}
	
	#region Event
	public void OnEnable () {
		// A new pan recognizer is built on each enable and added to TouchKit at the end. OnDisable
		// and OnDestroy remove every recognizer from TouchKit, not only this one.
		var recognizer = new TKPanRecognizer ();
		recognizer.gestureRecognizedEvent += (r) => {
			// With nothing being dragged, the touch position picks the action. On the wash area
			// with an unwashed dish it spawns the wash tool; on a clean dish it picks that dish
			// up; on the pile with an empty wash area it spawns a random dirty dish.
			if(currentSelectObject==null)
			{
				//select panel
				if(IsInRect(NGUIObjectToRect(containerWash),UICamera.lastTouchPosition) && washObject!=null && !completeWashObject)
				{
					NGUITools.PlaySound (dishWash);
					currentSelectObject = GameObject.Instantiate(Resources.Load ("Prefab/washtool") as GameObject,Vector3.one,Quaternion.identity) as GameObject;
					currentSelectObject.transform.parent=panelSelect.transform;
					currentSelectObject.transform.localScale = new Vector3(.5f,.5f,.5f);
					currentSelectObject.name = "washtool";
					currentSelectObject.SetActive(true);
				}else if(completeWashObject)
				{
					if(IsInRect(NGUIObjectToRect(washObject),UICamera.lastTouchPosition)) {
						currentSelectObject = washObject;
					}
				}else if(IsInRect(NGUIObjectToRect(batdiaban),UICamera.lastTouchPosition) && washObject==null)
				{
					string washObject_Str="";
					// The integer overload excludes the upper bound, so value is 1, 2 or 3 and one
					// of the three cases always matches.
					int value = UnityEngine.Random.Range (1, 4);
					switch(value)
					{
					case 1:
						washObject_Str = "diaban";
						break;
					case 2:
						washObject_Str = "batto-ban";
						break;
					case 3:
						washObject_Str = "batnho-ban";
						break;
					}
					currentSelectObject = GameObject.Instantiate(Resources.Load ("Prefab/"+washObject_Str) as GameObject,Vector3.one,Quaternion.identity) as GameObject;
					currentSelectObject.transform.parent=panelSelect.transform;
					currentSelectObject.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
					currentSelectObject.SetActive(true);
					currentSelectObject.name =  washObject_Str;
				}
				
			}
			
			// The dragged object follows the finger by taking the origin of the ray through the
			// last touch point on the UI camera.
			if(currentSelectObject)
			{
				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
				Vector3 pos = ray.origin ;
				currentSelectObject.transform.position = pos;	
				if(washObject && currentSelectObject.name == "washtool" && !completeWashObject)
				{
					Debug.Log("deltaTrans:"+r.deltaTranslation);
					// Each pan step adds the sum of its absolute x and y deltas, so a delta of (3,
					// -4) adds 7. Only scrubbing with the tool over a dish that is not yet clean
					// counts.
					float value = Mathf.Abs(r.deltaTranslation.y) + Mathf.Abs(r.deltaTranslation.x);
					washDistance = washDistance + value;
					
					Debug.Log("washDistance:"+washDistance);
					if(washDistance >= GamePublic.totalWashDistance)
					{
						string washedName = "";
						
						// Destroy takes effect at the end of the frame, so washObject.name can
						// still be read below to choose the clean prefab.
						Destroy(washObject);
						Destroy(currentSelectObject);

						washedName = "";
						string state = washObject.name;
						switch(state)
						{
						case "diaban":
							washedName = "Diasach";
							break;
						case "batto-ban":
							washedName = "Batto-sach";
							break;
						case "batnho-ban":
							washedName = "Batnho-sach";
							break;
						}
						// The dirty name maps to a clean prefab name, and that name later decides
						// the stacking container in the complete handler.
						washObject =GameObject.Instantiate(Resources.Load ("Prefab/"+washedName) as GameObject,Vector3.one,Quaternion.identity) as GameObject;
						washObject.transform.parent=containerWash.transform;
						washObject.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
						
						washObject.SetActive(true);
						washObject.transform.localPosition = new Vector3 (0.0f, 85.0f, 0.0f);
						//set depth cho ap bat
						UITexture washObjectTexture = washObject.GetComponent<UITexture>();
						washObjectTexture.depth=3;
						
						washObject.name = washedName;
						
						washDistance =0 ;
						completeWashObject=true;
					}
				}
				
				
			}
		};
		
		recognizer.gestureCompleteEvent += (r) => {
			// Releasing with nothing dragged does nothing.
			if(currentSelectObject == null)
			{
				return;
			}
			// Dropping the clean dish on containerComplete stacks a copy in the container that
			// matches its type. Bowls use the crop prefab when their container already holds one.
			if(completeWashObject && IsInRect(NGUIObjectToRect(containerComplete),UICamera.lastTouchPosition))
			{
				GameObject realContainer = null;
				string name = "";
				switch(washObject.name)
				{
				case "Diasach":
					name="Diasach";
					realContainer = DiaContainer;
					break;
				case "Batto-sach":
					if(BattoContainer.transform.childCount > 0){
						name = "Batto-crop";
					}else{
						name =washObject.name;
					}
					realContainer = BattoContainer;
					break;
				case "Batnho-sach":
					if(BatnhoContainer.transform.childCount > 0){
						name="Batnho-crop";
					}else{
						name =washObject.name;
					}
					realContainer = BatnhoContainer;
					break;
				}
				NGUITools.PlaySound (soundTap);
				GameObject prefabRaw =GameObject.Instantiate(Resources.Load ("Prefab/"+name) as GameObject,Vector3.one,Quaternion.identity) as GameObject;
				prefabRaw.transform.parent=realContainer.transform;
				prefabRaw.transform.localScale = new Vector3(1,1,1);
				prefabRaw.SetActive(true);
				
				switch(washObject.name)
				{
				case "Diasach":
					// childCount already includes the new copy, so plates rise by 10 and bowls by
					// 20 per item; the third plate sits at y 30. Depth grows the same way below,
					// so later items draw on top.
					prefabRaw.transform.localPosition = new Vector3 (0.0f, 10 * realContainer.transform.childCount, 0.0f);
					break;
				case "Batto-sach":
					prefabRaw.transform.localPosition = new Vector3 (0.0f, 20 * realContainer.transform.childCount, 0.0f);
					break;
				case "Batnho-sach":
					prefabRaw.transform.localPosition = new Vector3 (0.0f, 20 * realContainer.transform.childCount, 0.0f);
					break;
				}
				
				
				// When the clean dish was picked up as currentSelectObject, the Destroy at the end
				// removes it and frees the wash area for the next dish.
				completeWashObject = false;
				//set depth cho ap bat
				UITexture washedObjectTexture = prefabRaw.GetComponent<UITexture>();
				washedObjectTexture.depth=30+realContainer.transform.childCount;

				voinuoc_normal.SetActive(true);
				voinuoc_wash.SetActive(false);
				currentQuest++;
				counterLabel.text = (currentQuest)+"";
				
				Debug.Log("complete");
			}else
			{
				if(completeWashObject)
				{
					Debug.Log("wasssss");
					// A clean dish dropped elsewhere snaps back to the wash spot. It returns
					// before the final Destroy, which would otherwise delete the dragged dish
					// itself.
					washObject.transform.localPosition = new Vector3 (0.0f, 85.0f, 0.0f);
					currentSelectObject=null;
					return;
				}
				// A dirty dish dropped on an empty wash area is cloned into it. The dragged
				// original is destroyed below, and so is a wash tool or dish released anywhere
				// else.
				if(IsInRect(NGUIObjectToRect(containerWash),UICamera.lastTouchPosition) && washObject==null)
				{
					washObject =GameObject.Instantiate(currentSelectObject,Vector3.one,Quaternion.identity) as GameObject;
					washObject.transform.parent=containerWash.transform;
					washObject.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
					
					washObject.SetActive(true);
					washObject.transform.localPosition = new Vector3 (0.0f, 85.0f, 0.0f);
					
					washObject.name = currentSelectObject.name;
					//khi bat den container wash roi, co nuoc bẩn
					voinuoc_normal.SetActive(false);
					voinuoc_wash.SetActive(true);
					completeWashObject=false;
				}
			}
			
			if(currentSelectObject)
			{
				Destroy(currentSelectObject);
			}
			
		};
		TouchKit.addGestureRecognizer (recognizer);
	}
	void OnDisable()
	{
		UnsubscribeEvent ();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent ();
	}
	void UnsubscribeEvent(){
		// Clears every recognizer registered with TouchKit; both OnDisable and OnDestroy call it.
		TouchKit.removeAllGestureRecognizers ();
	}
	
	#region CheckRect
	public bool IsInRect(Rect rect, Vector3 position) {
		return rect.Contains (position);
	}
	

	private Rect NGUIObjectToRect(GameObject go) {
		// Converts a widget's world bounds to a screen-space rect, using the camera that renders
		// its layer. The result can then be compared with UICamera.lastTouchPosition, which is in
		// screen pixels.
		Camera cam = NGUITools.FindCameraForLayer(go.layer);
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
		Vector3 min = cam.WorldToScreenPoint(bounds.min);
		Vector3 max = cam.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
	#endregion
	#endregion
}
