/*
 * Builds the day-select screen for one stage. Start decides whether to show the instruction
 * overlay for the current profile and resets the new-character unlock flags. It then picks the
 * stage thumbnail and creates ten StageCell buttons from the saved unlock and star data. It totals
 * the stars and prepares a scroll position at the last unlocked day. Clicking an unlocked cell
 * runs startPlay, which reads the day from the cell's name and loads either the Washing or the
 * GamePlay scene. toggleDialog either fades the panel in, or fades it out and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StagePanelController : MonoBehaviour {
	public GameObject stageGrid;
	public UILabel totalStarLabel;
	/// <summary>
	/// Set in the Inspector. It selects the save keys and the thumbnail, and it is copied to
	/// GamePublic.current_city.
	/// </summary>
	public int stageLevel; //the stage display in stage screen
	/// <summary>
	/// Overwritten for each unlocked cell, so it ends as that day's index divided by 10 (0 to 0.9).
	/// onRepositionFinish applies it to the scrollbar.
	/// </summary>
	public float valueScrollBar = 0f;
	public UITexture shopItem; //item display in shopButton
	public GameObject btnMyRest;
	public UIPanel stageScroll;
	public GameObject shop;
	public GameObject instruc;
	public GameObject shopbutton;
	public GameObject scrollbar;
	// Use this for initialization
	void Start () {
		shop = GameObject.Find("ShopItem");
		instruc = GameObject.Find("Instruction");
		// The overlay appears only on the first visit for each profile: its flag is saved as it is
		// shown, so the next Start finds the flag and hides it. Profile 0 uses
		// InstructionProfile1, profile 1 uses InstructionProfile2 and profile 2 uses
		// InstructionProfile3. Any other saved value leaves the overlay as it is. With no saved
		// profile, the InstructionProfile1 flag is used.
		if(ES2.Exists (GamePublic.sceneObjectFile + "?tag=lastSelectProfile")){
			int selectProfile = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=lastSelectProfile");
			if (selectProfile == 0){
				if(ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile1")){
					instruc.SetActive(false);
				}else{
					ES2.Save(true, GamePublic.sceneObjectFile + "?tag=InstructionProfile1");
					instruc.SetActive(true);
				}
			}else if (selectProfile == 1){
				if(ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile2")){
					instruc.SetActive(false);
				}else{
					ES2.Save(true, GamePublic.sceneObjectFile + "?tag=InstructionProfile2");
					instruc.SetActive(true);
				}
			}
			else if (selectProfile ==2 ){
				if(ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile3")){
					instruc.SetActive(false);
				}else{
					ES2.Save(true, GamePublic.sceneObjectFile + "?tag=InstructionProfile3");
					instruc.SetActive(true);
				}
			}	
		}
		else{
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile1")) {
				instruc.SetActive (false);				
			} else {
				ES2.Save(true, GamePublic.sceneObjectFile + "?tag=InstructionProfile1");
				instruc.SetActive(true);				
			}
		}
		GamePublic.unLockNewCharacter7 = false;
		GamePublic.unLockNewCharacter8 = false;
		GamePublic.unLockNewCharacter9 = false;
		GamePublic.unLockNewCharacter10 = false;
		GamePublic.unLockNewCharacter11 = false;
		GamePublic.unLockNewCharacter12 = false;
		GamePublic.unLockNewCharacter13 = false;
		GamePublic.unLockNewCharacter14 = false;
		GamePublic.unLockNewCharacter15 = false;
		GamePublic.unLockNewCharacter16 = false;
		GamePublic.current_city = stageLevel;
		// Stages 1–4 and 5–8 share the same four thumbnails. Any other stageLevel keeps the
		// texture already set on shopItem.
		switch (stageLevel) {
			case 1: case 5:
			{
				shopItem.mainTexture = (Texture) Resources.Load("stage/stage1", typeof(Texture));
				break;
			}
			case 2:	case 6:
			{
				shopItem.mainTexture = (Texture) Resources.Load("stage/stage2", typeof(Texture));
				break;
			}
			case 3: case 7:
			{
				shopItem.mainTexture = (Texture) Resources.Load("stage/stage3", typeof(Texture));
				break;
			}
			case 4: case 8:
			{
				shopItem.mainTexture = (Texture) Resources.Load("stage/stage4", typeof(Texture));
				break;
			}
		}

		int totalStar = 0;
		 // Ten days per stage. Save keys use index i + 10 * stageLevel plus the profile suffix, as
		 // game over writes them; for example, stage 2, day 3 of profile 1 gives "lastDayUnlock231".
		 for (int i = 0; i < 10; i = i + 1)
         {
             //Initialize cells for grid
			bool isUnlockLevel = false;
			if(ES2.Exists (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (i + 10 * stageLevel) + GamePublic.selectProfile)){
				isUnlockLevel = ES2.Load<bool>(GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (i + 10 * stageLevel) + GamePublic.selectProfile);			
			}
			Debug.Log("isUnlockLevel " +i+isUnlockLevel);
			GameObject cell;			
             // Each cell is named with its day index so that startPlay can recover the day from
             // UIButton.current.name.
             cell = (GameObject)Instantiate(Resources.Load("Prefab/StageCell"), Vector3.one, Quaternion.identity);
			cell.transform.parent = stageGrid.transform;					
			cell.transform.localScale = new Vector3(1f, 1f, 1f);
			cell.transform.localPosition = Vector3.zero;
			// Rename
			cell.name = i + "";
			//check if level exist
			int star = 0;
			if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=totalStar" + (i + 10 * stageLevel) + GamePublic.selectProfile)) {
				star = ES2.Load<int>(GamePublic.sceneObjectFile + "?tag=totalStar" + (i + 10 * stageLevel) + GamePublic.selectProfile);							
			}
			totalStar = totalStar + star;
				// Day 0 can always be played, even without a saved unlock flag.
				if (isUnlockLevel || i==0) {
					////** change label
					UILabel nguiLabel = cell.transform.GetChild (0).gameObject.GetComponent<UILabel> ();
					// Index 5 is the wash day, so the numbering skips it: indices 0–4 show DAY
					// 1–5, index 5 shows Wash, and indices 6–9 show DAY 6–9.
					if (i <= 5){
						nguiLabel.text = "DAY " + (i+1);
						if (i == 5) {
							nguiLabel.text = "Wash ";
						}
					}	
					else if (i > 5) {
						nguiLabel.text = "DAY " + ( i);
					}
					
					//////Change star activeState
					foreach (Transform childTranform in cell.transform) {
						if (childTranform.gameObject.name == "Texture") {
							if(star > 0){
								UITexture utxC = childTranform.gameObject.GetComponent<UITexture> ();
								utxC.mainTexture = (Texture) Resources.Load("WorldScene/star", typeof(Texture));
								star--;
								
							}else {
								UITexture utxC = childTranform.gameObject.GetComponent<UITexture> ();
								utxC.mainTexture = (Texture) Resources.Load("WorldScene/star-none", typeof(Texture));
							}
						}					
					}		
					// For example, if days 0 to 3 are unlocked, the last write leaves 0.3.
					valueScrollBar = ((float)i)/10;
					UIButton nguiButton = cell.GetComponent<UIButton>();
           
					EventDelegate.Add(nguiButton.onClick, startPlay);
				} else {
					// Locked cells lose all their children, including the label and stars, and get
					// no click handler, so they cannot start a level.
					foreach (Transform childTranform in cell.transform) {
						Destroy(childTranform.gameObject);
					}		
					UITexture utxC = cell.GetComponent<UITexture> ();
					utxC.mainTexture = (Texture) Resources.Load("WorldScene/stage-Lock", typeof(Texture));

				}
			
		 }
			// The denominator stays 30 no matter how many days are unlocked.
			totalStarLabel.text = totalStar + "/30";
			
			UIGrid nguiGrid = stageGrid.GetComponent<UIGrid>();		
			nguiGrid.Reposition () ;
		   nguiGrid.onReposition += onRepositionFinish;	
		
	}

	/// <summary>
	/// Moves the scrollbar to valueScrollBar so the view lands near the last unlocked day.
	/// </summary>
	void onRepositionFinish(){				
		 scrollbar.GetComponent<UIScrollBar> ().value = valueScrollBar;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs from a cell's onClick. UIButton.current is the clicked cell, and its name holds the day
	/// index set in Start. If parsing fails, level stays 0.
	/// </summary>
	public void startPlay(){

		int level = 0;
		int.TryParse (UIButton.current.name, out level);
		GamePublic.current_level = level;
		GamePublic.current_city = stageLevel;
		Debug.Log ("=======[DBG]=======\n Load Level:"+level);
		
		// Sends an analytics event only for the first day of stage 1.
		if (level==0 && stageLevel==1) {			
			var eventName = "Click Day1 Level 1";
			var eventParameters = new Dictionary<string, object>();
			eventParameters ["potions"] = 1;
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventParameters);
			Debug.Log ("Click Day1 Level 1");
		}
		
		// Index 5 is the wash day and loads its own scene; every other day loads GamePlay.
		if (level==5){
			Application.LoadLevel ("Washing");			
		}else{
			Application.LoadLevel ("GamePlay");			
		}
	}

	public void toggleDialog() {
		AudioClip click =  (AudioClip) Resources.Load("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(click);	
	// If the panel is active, it fades out over 0.5 seconds and is destroyed when the tween
	// finishes. Otherwise it is activated and faded in from transparent.
	if (this.gameObject.activeInHierarchy) {
			TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject,0.5f,1.0f);
		    tweenAlpha.from = 1f;
		    tweenAlpha.to = 0f;
		    tweenAlpha.AddOnFinished(onFinishAnimation);
		} else {
			this.gameObject.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(this.gameObject,0.5f,1.0f);
		    tweenAlpha.from = 0.0f;
		    tweenAlpha.to = 1f;
		}
	}

	/// <summary>
	/// Destroys the whole panel, so toggleDialog cannot bring it back afterwards.
	/// </summary>
	void onFinishAnimation () {		
		Destroy(this.gameObject);
	}

}
