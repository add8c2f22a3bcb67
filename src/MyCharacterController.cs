/*
 * Drives one customer in a timed restaurant game: it walks in from a screen edge to one of four
 * slots, shows a speech bubble with drink and food requests, and goes through waiting, menu
 * reading, angry, eating and happy states until it leaves. Update counts down timeLeft and calls
 * updateState when it runs out. updateState picks the next state, and updateCharacterState sets
 * that state's timer, sprite, animation, sound and happy bar. A tap moves the character into menu
 * reading. removeDrinkRequest and removeFoodRequest pay coins, tips and stars through
 * PlayGameController, scaled by timeBonus, the seconds since the character became active. A
 * tutorial flag (PlayGameController.isHelp) changes which states tick and which requests appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyCharacterController : MonoBehaviour
{
	public enum CharacterState
	{
		CharacterWaiting,
		CharacterWaiting1,
		CharacterReadMenu,
		CharacterHappyly,
		CharacterAngry1,
		CharacterAngry2,
		CharacterEat,
		CharacterWalking,
		CharacterInactive}
	;

	/// <summary>
	/// Seconds the character has spent outside the Inactive and Walking states. Update adds to it
	/// even while frozen or paused, and the serving methods use it to pick coin tips and star
	/// counts.
	/// </summary>
	private float timeBonus;

	public GameObject drinkRequest;
	public GameObject foodRequest;
	public float timeLeftPer = 5.0f;
	/// <summary>
	/// Countdown for the current state. Each updateCharacterState case sets it, and when Update
	/// brings it to zero or below, Update calls updateState.
	/// </summary>
	public float timeLeft;
	public GameObject characterTexture;
	public GameObject mainObject;
	public CharacterState currentState;

	public bool isReadMenu = false;
	public GameObject bubble;
	public GameObject goldLabel;
	public GameObject bonusLabel;
	/// <summary>
	/// Selects the sprite folder "character/character" + characterIndex for every image this class
	/// loads, and also sets isBoy.
	/// </summary>
	public int characterIndex;
	/// <summary>
	/// Slot index 0 to 3 read by getPosCharacter and setCharacterIndex; it picks both the target
	/// position and the side the character walks in from.
	/// </summary>
	public int characterPos;
	/// <summary>
	/// Only read in Start outside the tutorial: a first character waits 3 s before walking in, and
	/// any other starts walking on its first running frame.
	/// </summary>
	public bool isFirst;

	public AudioClip drinkAudio;
	public AudioClip moneyAudio;
	public AudioClip showBubbleAudio;
	public AudioClip maleEatAudio;
	public AudioClip femaleEatAudio;
	public AudioClip male_slurp;
	public AudioClip female_slurp;
	/// <summary>
	/// Set and cleared by freezeCharacter; while true, Update stops the state countdown and the
	/// happy bar drain.
	/// </summary>
	public bool isFreeze = false;

	/// <summary>
	/// When above zero, Start uses it as characterIndex instead of picking one at random.
	/// </summary>
	public int loadCharNo = 0;
	private bool isBoy;

	/// <summary>
	/// Divisor for the happy bar drain, in whole seconds. It is the total of the state times the
	/// bar must cover, so the bar goes from 1 to 0 over that span.
	/// </summary>
	private int totalWaitingTime = 0;

	/// <summary>
	/// Progress bar inside the current bubble. settingUpHappyBar assigns it, and
	/// changeHappyBarForegroundSpriteTo needs it to be set first.
	/// </summary>
	private UIProgressBar happyBar;

	// Use this for initialization
	void Start ()
	{
		// Random.Range with ints leaves out the upper bound, so the default of 6 gives indices 1
		// to 5. A saved range replaces it.
		int range = 6;
		if (ES2.Exists ("gameplay_character_range")) {
						range = ES2.Load<int> ("gameplay_character_range");
						Debug.Log ("character range = " + range);
				}

		if (loadCharNo > 0) {
			Debug.Log ("load Character number: " + loadCharNo);
			characterIndex = loadCharNo;
		} else {
			characterIndex = Random.Range (1, range);
		}
		// Indices 4 to 11 use the female sounds. With the default range, 4 and 5 are female and 1
		// to 3 male.
		if (characterIndex >= 4 && characterIndex <= 11)
			isBoy = false;
		else
			isBoy = true;
		timeLeftPer = 30.0f;
		timeBonus = 0;
		isReadMenu = false;

		// In the tutorial the character begins waiting at once where it stands. Otherwise it
		// starts off-screen on the right, inactive, and Update later calls updateState, which
		// sends it walking in.
		if (PlayGameController.isHelp) {
			timeLeft = GamePublic.character_waiting_time;
			updateCharacterState (CharacterState.CharacterWaiting);

		} else {
			Debug.Log ("Start");
			gameObject.transform.localPosition = getCharacterStartPos (0);
			updateCharacterState (CharacterState.CharacterInactive);
			// Inactive sets timeLeft to 0, so only the first character gets this 3 s delay before
			// it walks.
			if (currentState == CharacterState.CharacterInactive && isFirst) {
				timeLeft = 3f;
			}
		}
		// Starting bar span before the menu is read: waiting plus both angry times. Waiting1
		// replaces it later.
		totalWaitingTime = GamePublic.character_waiting_time + GamePublic.character_angry1_time + GamePublic.character_angry2_time;
	}

	/// <summary>
	/// Maps slot 0 to 3 to a fixed local position, all at height 100. Any other index falls through
	/// the switch and returns Vector3.zero.
	/// </summary>
	public Vector3 getPosCharacter (int index)
	{
		Vector3 pos = Vector3.zero;
		switch (index) {
		case 0:
			pos = new Vector3 (-342.2f, 100f, 0f);
			break;
		case 1:
			pos = new Vector3 (-91.3f, 100f, 0f);
			break;
		case 2:
			pos = new Vector3 (176.9f, 100f, 0f);
			break;
		case 3:
			pos = new Vector3 (430.8f, 100f, 0f);
			break;
		}
		return pos;
	}

	/// <summary>
	/// Gives a point 65 UI units beyond the left edge (left == 1) or right edge of the screen.
	/// Screen width is converted to UI units through the UI root's active height. For example, a
	/// 1920x1080 screen with activeHeight 720 gives width 1280, so x is -705 on the left and 705 on
	/// the right.
	/// </summary>
	public Vector3 getCharacterStartPos (int left)
	{
		UIRoot getUIRoot = GameObject.Find ("UI Root").GetComponent<UIRoot> ();
		
		float width = Screen.width * ((float)getUIRoot.activeHeight / (float)Screen.height);
		Vector3 pos = Vector3.zero;
		if (left == 1) {
			pos = new Vector3 (-65f - width / 2, 100f, 0f);
		} else {
			pos = new Vector3 (65f + width / 2, 100f, 0f);

		}
		return pos;
	}

	public void setCharacterIndex (bool isWalking)
	{
		// Slots 0 and 1 walk in from the left and slots 2 and 3 from the right. The middle slots 1
		// and 2 take twice as long (3 s instead of 1.5 s) because they are farther from their
		// entry edge.
		if (isWalking) {
			int left = 0;
			if (characterPos <= 1) {
				left = 1;
			}
			int amount = 1;

			if (characterPos == 1 || characterPos == 2) {
				amount = 2;
			}
			float time = 1.5f * amount;
			// Begin is given a placeholder target; the lines below replace its from and to values
			// before it runs. The finish callback then calls updateState, which moves the
			// character from Walking to Waiting.
			TweenPosition tween = TweenPosition.Begin (gameObject, time, Vector3.zero);
			tween.from = getCharacterStartPos (left);
			tween.AddOnFinished (onMoveFinish);
			tween.to = getPosCharacter (characterPos);
		} else {
			// Without walking, the character is placed straight at its slot, but the state is
			// still set to Walking below.
			gameObject.transform.localPosition = getPosCharacter (characterPos);
		}
		updateCharacterState (CharacterState.CharacterWalking);
	}

	/// <summary>
	/// Tween finish callback. It goes through updateState, so the character's current state decides
	/// what happens next.
	/// </summary>
	public void onMoveFinish ()
	{
		updateState ();
	}

	/// <summary>
	/// Called when the requested drink is served. It pays 2 coins, plus 1 tip coin if timeBonus is
	/// under 33 s. If the food was already served, it also removes the bubble and makes the
	/// character happy.
	/// </summary>
	public void removeDrinkRequest ()
	{
		NGUITools.PlaySound (moneyAudio);

		Debug.Log ("remove drink Request");
		Destroy (drinkRequest);
		drinkRequest = null;
		// Removes the first object under the animated child, if there is one. removeFoodRequest
		// may have added a food copy there.
		if (gameObject.transform.GetChild (0).childCount > 0) {
			NGUITools.Destroy (gameObject.transform.GetChild (0).GetChild (0).gameObject);
		}

		// drinkRequest was just cleared, so this only depends on whether the food is still
		// pending.
		if (drinkRequest == null && foodRequest == null) {
			Destroy (bubble);
			updateCharacterState (CharacterState.CharacterHappyly);
		}

		if (PlayGameController.isHelp) {
			PlayGameController playgameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
			playgameController.nextHelp ();
		}

		goldLabel = Instantiate (Resources.Load ("Prefab/DollarBonusPrefab"), Vector3.one, Quaternion.identity)as GameObject;
		goldLabel.transform.parent = this.gameObject.transform;
		goldLabel.transform.localScale = Vector3.one;
		goldLabel.transform.localPosition = new Vector3 (0, 0);

		PlayGameController gameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
		gameController.addCoin (2);
		// Begin starts with a zero target. The duration and target set after it make the coin
		// label rise 80 units over 0.8 s.
		TweenPosition tUp = TweenPosition.Begin (goldLabel, 0.3f, Vector3.zero);
		tUp.AddOnFinished (onFinishAnimation);
		goldLabel.SetActive (true);
		tUp.duration = 0.8f;
		tUp.to = new Vector3 (0, 80);

		if (timeBonus < 33f) {
			bonusLabel = Instantiate (Resources.Load ("Prefab/Tip100"), Vector3.one, Quaternion.identity)as GameObject;
			bonusLabel.transform.parent = this.gameObject.transform;
			bonusLabel.transform.localScale = Vector3.one;
			bonusLabel.transform.localPosition = new Vector3 (-20, 20);

			gameController.addCoin (1);
			// This label starts 0.1 s later and finishes at 0.7 s, before the coin label. Its
			// finish handler destroys both labels.
			TweenPosition tUp1 = TweenPosition.Begin (bonusLabel, 0.3f, Vector3.zero);
			tUp1.AddOnFinished (onFinishAnimation);
			bonusLabel.SetActive (true);
			tUp1.duration = 0.6f;
			tUp1.delay = 0.1f;
			tUp1.to = new Vector3 (-20, 60);
		}
	}

	/// <summary>
	/// Shared finish handler for every label tween. It destroys whatever both label fields hold
	/// when it runs, so the first tween to finish removes both labels.
	/// </summary>
	void onFinishAnimation ()
	{
		Destroy (goldLabel);
		Destroy (bonusLabel);
	}

	/// <summary>
	/// Coroutine that updateEat starts after it sets the Eat state. It shows the joyful sprite,
	/// waits character_waits_for_rewarding seconds, plays an eating animation picked by the food's
	/// tag, and pays coins, tips and stars. Because timeBonus keeps growing during that wait, the
	/// wait counts toward the tip and star bands.
	/// </summary>
	public IEnumerator removeFoodRequest ()
	{
		Destroy (characterTexture.GetComponent<UI2DSpriteAnimation> ());
		Transform eatChild = gameObject.transform.GetChild (0);
		GameObject childObject = eatChild.gameObject;

		NGUITools.PlaySound (moneyAudio);
		goldLabel = Instantiate (Resources.Load ("Prefab/DollarBonusPrefab"), Vector3.one, Quaternion.identity)as GameObject;
		goldLabel.transform.parent = this.gameObject.transform;
		goldLabel.transform.localScale = Vector3.one;
		goldLabel.transform.localPosition = Vector3.zero;

		// Child 0 is the object whose sprite is animated; every state animation in this class is
		// added to it.
		childObject.GetComponent<UI2DSprite> ().sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/joyful", typeof(Sprite))as Sprite;

		yield return new WaitForSeconds (GamePublic.character_waits_for_rewarding);
		//eat audio
		if (isBoy) {
			// Any tag that contains "Soup" gets the slurp sound; every other food gets the chewing
			// sound.
			if (foodRequest.tag.Contains("Soup")) {
				NGUITools.PlaySound (male_slurp);
			} else {
				NGUITools.PlaySound (maleEatAudio);
			}
		} else {
			if (foodRequest.tag.Contains("Soup")) {
				NGUITools.PlaySound (female_slurp);
			} else {
				NGUITools.PlaySound (femaleEatAudio);
			}
		}

		UI2DSpriteAnimation anim = childObject.AddComponent<UI2DSpriteAnimation> ();

		Sprite[] sp = null;

		// Each known tag picks a frame sequence. A tag matching none of them leaves sp null, so
		// the animation gets no frames.
		if (foodRequest.tag == "Buns") {

			sp = new Sprite[2];
			sp [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/sandwich/1", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/sandwich/2", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
		} else if (foodRequest.tag == "BatNho-SmallSoup") {
			Debug.Log ("small soup");
			sp = new Sprite[4];
			sp [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-tomato/1", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-tomato/2", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-tomato/3", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-tomato/4", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
		} else if (foodRequest.tag == "BatNho-BigSoup") {
			Debug.Log ("big soup");
			
			sp = new Sprite[4];
			sp [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-while/1", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-while/2", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-while/3", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/soup-while/4", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
		} else if (foodRequest.tag == "BatLon") {
			sp = new Sprite[2];
			sp [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/salad/1", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/an/salad/2", 
			                                      typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			// Only BatLon dishes leave a half-scale copy of the dish under the animated child.
			// removeDrinkRequest or the end of Eat in updateState removes it.
			GameObject foodClone = Instantiate (foodRequest, Vector3.one, Quaternion.identity) as GameObject;
			foodClone.transform.parent = childObject.transform;
			foodClone.transform.localPosition = new Vector3 (0,-71,0);
			foodClone.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
		}

		
		anim.enabled = true;
		anim.framesPerSecond = 3;
		anim.frames = sp;
		anim.Play ();
		PlayGameController playgameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
		// Base pay: 7 coins for the BatNho tags, 12 for BatLon, and 10 for anything else, before
		// any tip.
		if (foodRequest.tag == "BatNho-BigSoup" || foodRequest.tag == "BatNho-SmallSoup" || foodRequest.tag == "BatNho") {
			playgameController.addCoin (7);
		} else if (foodRequest.tag == "BatLon") {
			playgameController.addCoin (12);
		} else
			playgameController.addCoin (10);
		TweenPosition tUp = TweenPosition.Begin (goldLabel, 0.3f, Vector3.zero);
		tUp.AddOnFinished (onFinishAnimation);
		goldLabel.SetActive (true);
		tUp.duration = 0.6f;
		tUp.to = new Vector3 (0, 80);

		// Tip bands: within 15 s pays the Tip100 label and the larger tip, and over 15 to 32 s pays the
		// Tip20 label and the smaller tip. For example, a BatLon served at 10 s earns 12 + 6 = 18
		// coins.
		if (timeBonus < 33f) {
			if (foodRequest.tag == "BatNho-BigSoup" || foodRequest.tag == "BatNho-SmallSoup" || foodRequest.tag == "BatNho") {
				if (timeBonus >= 0 && timeBonus <= 15f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip100"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (3);
				} else if (timeBonus > 15f && timeBonus <= 32f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip20"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (2);
	
				} 
			} else if (foodRequest.tag == "BatLon") {
				if (timeBonus >= 0 && timeBonus <= 15f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip100"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (6);
				} else if (timeBonus > 15f && timeBonus <= 32f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip20"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (3);
				} 
			} else {
				if (timeBonus >= 0 && timeBonus <= 15f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip100"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (5);
				} else if (timeBonus > 15f && timeBonus <= 32f) {
					bonusLabel = Instantiate (Resources.Load ("Prefab/Tip20"), Vector3.one, Quaternion.identity)as GameObject;
					bonusLabel.transform.parent = this.gameObject.transform;
					bonusLabel.transform.localScale = Vector3.one;
					bonusLabel.transform.localPosition = new Vector3 (-20, 20);
					playgameController.addCoin (3);
				} 
			}
			// Unity treats a destroyed or unassigned object as false. When no tip band matched, no
			// label was made here and the tween step is skipped.
			if (bonusLabel) {
				TweenPosition tUp1 = TweenPosition.Begin (bonusLabel, 0.3f, Vector3.zero);
				tUp1.AddOnFinished (onFinishAnimation);
				bonusLabel.SetActive (true);
				tUp1.duration = 0.6f;
				tUp1.delay = 0.2f;
			
				tUp1.to = new Vector3 (-20, 60);
			}

			
		}

		// Stars follow the same bands, plus a third band: 3 stars up to 15 s, 2 stars over 15 to
		// 32 s, 1 star up to 48 s, and none after that.
		if (timeBonus >= 0f && timeBonus <= 15f) {
			PlayGameController.totalStar += 3;
		} else if (timeBonus > 15f && timeBonus <= 32f) {
			PlayGameController.totalStar += 2;
		} else if (timeBonus > 32f && timeBonus <= 48f) {
			PlayGameController.totalStar += 1;
		}

		// foodRequest is set to null right away because Destroy only takes effect at the end of
		// the frame; the bubble check below depends on that null.
		Destroy (foodRequest);
		foodRequest = null;
		// The "Help" object is the dish hint that addFoodToBubbleRequest placed in the bubble by
		// that name.
		UnityEngine.Transform tBubble = bubble.transform.FindChild ("Help");
		if (tBubble) {
			GameObject bubbleBg = tBubble.gameObject;
			if (bubbleBg) {
				Destroy (bubbleBg);
			}
		}
		// The state is not changed here. The Eat timer set by updateEat runs out in Update, and
		// then updateState chooses Happyly or Waiting1.
		if (drinkRequest == null && foodRequest == null) {
			Destroy (bubble);
		}
		Debug.Log ("remove Food Request");

		if (PlayGameController.isHelp) {
			PlayGameController playgameController1 = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
			playgameController1.nextHelp ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// In the tutorial, only the reading, eating and happy states time out on their own. Each
		// other state waits for a tap or for the tutorial controller.
		if (PlayGameController.isHelp) {
			if (currentState == CharacterState.CharacterReadMenu || currentState == CharacterState.CharacterEat || currentState == CharacterState.CharacterHappyly) {
				timeLeft -= Time.deltaTime;
				if (timeLeft <= 0) {
					updateState ();
				}
			}
		} else {
			// Outside the tutorial, the countdown stops while frozen, while the game is not
			// running, and while walking. During walking the tween's callback moves the state on.
			if (!isFreeze && GamePublic.currentState == GamePublic.GameState.GameRunning && !PlayGameController.isHelp && currentState != CharacterState.CharacterWalking) {
				timeLeft -= Time.deltaTime;
				if (timeLeft <= 0) {
					updateState ();
				}
				if (happyBar && currentState != CharacterState.CharacterReadMenu) {
					// Takes a share of the full bar each frame. For example, if totalWaitingTime
					// is 30, the bar loses 1/30 per second and empties after 30 s. The bar does
					// not drain while the menu is being read.
					happyBar.value -= Time.deltaTime / totalWaitingTime;
				}
			}
		}
		if (currentState != CharacterState.CharacterInactive && currentState != CharacterState.CharacterWalking) {
			timeBonus += Time.deltaTime;
		}
	}

	/// <summary>
	/// Does nothing in the tutorial. Otherwise it tells the controller to drop this person and then
	/// destroys both the texture and this object.
	/// </summary>
	public void removeCharacter ()
	{
		if (!PlayGameController.isHelp) {
			Debug.Log ("remove chhc");
			PlayGameController gameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
			gameController.removePerson (this.gameObject);
			Destroy (characterTexture);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Sets the next state when timeLeft runs out or a walk ends. Waiting and Waiting1 go to
	/// Angry1, then Angry2, then the character is removed. ReadMenu goes to Waiting1, and Eat goes
	/// to Happyly once no drink is pending, or back to Waiting1 if one is. Happyly leads to
	/// removal, and Inactive starts the walk in (outside the tutorial).
	/// </summary>
	public void updateState ()
	{
		if (currentState == CharacterState.CharacterWaiting) {
			updateCharacterState (CharacterState.CharacterAngry1);
		} else if (currentState == CharacterState.CharacterAngry1) {
			updateCharacterState (CharacterState.CharacterAngry2);
		} else if (currentState == CharacterState.CharacterAngry2 || currentState == CharacterState.CharacterHappyly) {
			removeCharacter ();
		} else if (currentState == CharacterState.CharacterReadMenu) {
			updateCharacterState (CharacterState.CharacterWaiting1);
		} else if (currentState == CharacterState.CharacterWaiting1) {
			updateCharacterState (CharacterState.CharacterAngry1);

		} else if (currentState == CharacterState.CharacterEat) {
			if (gameObject.transform.GetChild (0).childCount > 0) {
				NGUITools.Destroy (gameObject.transform.GetChild (0).GetChild (0).gameObject);
			}
			if (drinkRequest == null) {
				updateCharacterState (CharacterState.CharacterHappyly);
			} else {
				updateCharacterState (CharacterState.CharacterWaiting1);
			}

		} else if (currentState == CharacterState.CharacterWalking) {
			updateCharacterState (CharacterState.CharacterWaiting);
			
		} else if (currentState == CharacterState.CharacterInactive && !PlayGameController.isHelp) {
			setCharacterIndex (true);
		}
	}

	/// <summary>
	/// The state must be set before the coroutine starts, so that the Eat timer starts and Update
	/// keeps timeBonus running while the reward waits.
	/// </summary>
	public void updateEat ()
	{
		updateCharacterState (CharacterState.CharacterEat);
		StartCoroutine (removeFoodRequest ());
	}

	/// <summary>
	/// Sets the new state, then clears the previous animation and sets up the new state's timer,
	/// sprite, frames, sound and happy bar look. Destroy takes effect at the end of the frame, so
	/// the old animation component is removed after the new one is added below.
	/// </summary>
	public void updateCharacterState (CharacterState state)
	{
		currentState = state;
		Transform eatChild = gameObject.transform.GetChild (0);
		GameObject childObject = eatChild.gameObject;
		Destroy (childObject.GetComponent<UI2DSpriteAnimation> ());
		UI2DSprite ch = characterTexture.GetComponent<UI2DSprite> ();
		switch (state) {
		case CharacterState.CharacterWaiting:
			// change depth of character texture in order to display bubble
			// Depth 21 draws above the inactive depth of 20 so the bubble shows correctly.
			// Inactive characters go back to 20.
			ch.depth = 21;
			
			
			timeLeft = GamePublic.character_waiting_time;
			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/1-binhthuong/1", 
			                              typeof(Sprite))as Sprite;

			showBubbleSuggest ();
			addCharacterWinksAnimation ();

			break;
		// Entered after reading the menu, or after eating while a drink is still pending.
		case CharacterState.CharacterWaiting1:

			// after read menu character waits for deliver food
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 2)) {
				timeLeft = GamePublic.character_waiting_timeFood + 2f;
			} else {
				timeLeft = GamePublic.character_waiting_timeFood;
			}
			
			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/1-binhthuong/1", 
			                              typeof(Sprite))as Sprite;
			Transform eatChild1 = gameObject.transform.GetChild (0);
			GameObject childObject1 = eatChild1.gameObject;
			UI2DSpriteAnimation anim1 = childObject1.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp1 = null;
			// At 2 frames per second these 10 frames make a 5 s loop: six copies of frame 1 hold
			// still for 3 s, then four frames play for 2 s.
			sp1 = new Sprite[10];
			sp1 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp1 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp1 [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;

			sp1 [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp1 [4] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;

			sp1 [5] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/nhay-mat/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
            sp1[6] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/2",
                                               typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
            sp1[7] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/3",
                                               typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
            sp1[8] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/4",
                                               typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
            sp1[9] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/5",
                                               typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim1.enabled = true;
			anim1.framesPerSecond = 2;
			anim1.frames = sp1;
			anim1.Play();

			if (PlayGameController.isHelp) {
				PlayGameController playgameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
				// The tutorial adds the fixed demo requests only while its step counter is below
				// 9.
				if (playgameController.helpb < 9) {
					isReadMenu = true;
					addDrinkToBubbleRequest (true);
					addFoodToBubbleRequest (true);
					playgameController.nextHelp ();
				}
			} else {
				// Requests are created only on the first entry. Coming back here after eating
				// keeps the bubble contents.
				if (!isReadMenu) {
					isReadMenu = true;
					addDrinkToBubbleRequest ();
					addFoodToBubbleRequest ();
					totalWaitingTime = GamePublic.character_readmenu_time + GamePublic.character_waiting_timeFood + GamePublic.character_angry1_time + GamePublic.character_angry2_time;
					settingUpHappyBar ();
				}
				// Each entry resets the bar span to the food wait plus both angry times and
				// refills the bar, so the drain starts over.
				totalWaitingTime = GamePublic.character_waiting_timeFood + GamePublic.character_angry1_time + GamePublic.character_angry2_time;
				settingUpHappyBar ();
			}

			break;
		case CharacterState.CharacterAngry1:
			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                              typeof(Sprite))as Sprite;
			timeLeft = GamePublic.character_angry1_time;
			Transform eatChild2 = gameObject.transform.GetChild (0);
			GameObject childObject2 = eatChild2.gameObject;
			UI2DSpriteAnimation anim2 = childObject2.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp2 = null;
			// Ten frames at 2 fps: frame 1 shown for 4 s, frame 2 for 0.5 s, then frame 1 again,
			// in a 5 s loop.
			sp2 = new Sprite[10];
			sp2 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp2 [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [4] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp2 [5] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [6] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [7] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [8] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/2", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp2 [9] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/3-cholau/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim2.enabled = true;
			anim2.framesPerSecond = 2;
			anim2.frames = sp2;
			anim2.Play ();
			if (isBoy) {
				AudioClip maleAngry1 = Resources.Load ("Sound/male_angry_1", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (maleAngry1);
			} else {
				AudioClip femaleAngry1 = Resources.Load ("Sound/female_angry_1", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (femaleAngry1);
			}

			// Needs happyBar to be set already; showBubbleSuggest does that when the character
			// enters Waiting.
			changeHappyBarForegroundSpriteTo ("happybar_unhappy");
			break;

		case CharacterState.CharacterAngry2:
			if (isBoy) {
				AudioClip maleAngry2 = Resources.Load ("Sound/male_angry_2", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (maleAngry2);
			} else {
				AudioClip femaleAngry2 = Resources.Load ("Sound/female_angry_2", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (femaleAngry2);
			}
			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                              typeof(Sprite))as Sprite;
			timeLeft = GamePublic.character_angry2_time;
			Transform eatChild3 = gameObject.transform.GetChild (0);
			GameObject childObject3 = eatChild3.gameObject;
			UI2DSpriteAnimation anim3 = childObject3.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp3 = null;
			// Same 5 s loop as Angry1, but with the 4-noigian frames.
			sp3 = new Sprite[10];
			sp3 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp3 [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [4] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp3 [5] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [6] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [7] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [8] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/2", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp3 [9] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/4-noigian/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim3.enabled = true;
			anim3.framesPerSecond = 2;
			anim3.frames = sp3;
			anim3.Play ();

			changeHappyBarForegroundSpriteTo ("happybar_angry");
			break;

		case CharacterState.CharacterReadMenu:
			AudioClip readmenu = Resources.Load ("Sound/readmenu", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound (readmenu);
			// change sprite to reading mode first

			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu", 
			                              typeof(Sprite))as Sprite;
			// While this state lasts, Update leaves the happy bar alone; the timer leads to
			// Waiting1.
			timeLeft = GamePublic.character_readmenu_time;
			Transform eatChild4 = gameObject.transform.GetChild (0);
			GameObject childObject4 = eatChild4.gameObject;
			UI2DSpriteAnimation anim4 = childObject4.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp4 = null;
			sp4 = new Sprite[10];
			sp4 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp4 [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [4] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			
			sp4 [5] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [6] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [7] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [8] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/2", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp4 [9] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/2-menu/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim4.enabled = true;
			anim4.framesPerSecond = 2;
			anim4.frames = sp4;
			anim4.Play ();
			// This is set after Play, so the menu frames play through once and then stop.
			anim4.loop = false;
			if (PlayGameController.isHelp) {
				PlayGameController playgameController = GameObject.Find ("PlayGameController").gameObject.GetComponent<PlayGameController> ();
				playgameController.nextHelp ();
			
			} else {
				// Outside the tutorial, reading the menu refills the bar to full.
				settingUpHappyBar ();
			}
			break;

		
		case CharacterState.CharacterHappyly:
			if (isBoy) {
				AudioClip maleHappy = Resources.Load ("Sound/male_happy", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (maleHappy);
			} else {
				AudioClip femaleHappy = Resources.Load ("Sound/female_happy", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (femaleHappy);
			}
			// When this timer runs out, updateState removes the character.
			timeLeft = GamePublic.character_happyly_time;
			ch.sprite2D = Resources.Load ("character/character" + characterIndex + "/trangthai/happy/1", 
			                              typeof(Sprite))as Sprite;
			Transform eatChild5 = gameObject.transform.GetChild (0);
			GameObject childObject5 = eatChild5.gameObject;
			UI2DSpriteAnimation anim5 = childObject5.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp5 = null;
			sp5 = new Sprite[2];
			sp5 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/happy/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp5 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/happy/2", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim5.enabled = true;
			anim5.framesPerSecond = 1;
			anim5.frames = sp5;
			anim5.Play ();
			break;
		case CharacterState.CharacterWalking:
			// Outside the tutorial, Update does not count down while walking, so this value does
			// not end the walk; the tween's finish callback does.
			timeLeft = 1.5f;
			
			Transform eatChild6 = gameObject.transform.GetChild (0);
			GameObject childObject6 = eatChild6.gameObject;
			UI2DSpriteAnimation anim6 = childObject6.AddComponent<UI2DSpriteAnimation> ();
			Sprite[] sp6 = null;
			sp6 = new Sprite[4];
			sp6 [0] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/di-chuyen/1", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp6 [1] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/di-chuyen/2", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp6 [2] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/di-chuyen/3", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			sp6 [3] = Instantiate (Resources.Load ("character/character" + characterIndex + "/trangthai/di-chuyen/4", 
			                                       typeof(Sprite)), Vector3.one, Quaternion.identity) as Sprite;
			anim6.enabled = true;
			anim6.framesPerSecond = 4;
			anim6.frames = sp6;
			anim6.Play ();
			break;
		case CharacterState.CharacterEat:
			AudioClip eatAudio = Resources.Load ("Sound/coin_purchase_upgrade", typeof(AudioClip))as AudioClip;
			NGUITools.PlaySound (eatAudio);

			// Only the timer and sound are set here. The eating animation and payment come from
			// the removeFoodRequest coroutine that updateEat starts.
			timeLeft = GamePublic.character_eating_time;
			break;
		case CharacterState.CharacterInactive:
			timeLeft = 0f;
			// Inactive characters drop back behind the bubble depth used while waiting. A zero
			// timer means updateState runs on the next running frame.
			ch.depth = 20;
			break;
		}
	}

	/// <summary>
	/// Creates a new bubble under mainObject, at a fixed offset above the character, and links the
	/// happy bar inside it.
	/// </summary>
	private void showBubbleSuggest ()
	{
		NGUITools.PlaySound (showBubbleAudio);
		bubble = Instantiate (Resources.Load ("Prefab/BubbleSuggest"), Vector3.zero, Quaternion.identity)as GameObject;
		bubble.transform.parent = mainObject.transform;
		bubble.transform.localPosition = Vector3.one;
		bubble.transform.localScale = Vector3.one;
		// This value replaces the Vector3.one set a few lines above.
		bubble.transform.localPosition = new Vector3 (24f, 114f, 0f);
		bubble.SetActive (true);
		settingUpHappyBar ();
	}

	private void OnEnable ()
	{
		// The tap handler is active only while this component is enabled. OnDisable and OnDestroy
		// both remove it; removing a handler that is no longer attached does nothing.
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}

	private void OnDisable ()
	{
		UnsubscribeEvent ();
	}

	private void OnDestroy ()
	{
		UnsubscribeEvent ();
	}

	void UnsubscribeEvent ()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	void On_SimpleTap (Gesture gesture)
	{
		// The tap must land inside the screen rectangle of mainObject. Walking characters ignore
		// the tap silently.
		if (gesture.IsInRect (NGUIObjectToRect (mainObject), false)) {
			if (currentState != CharacterState.CharacterWalking) {
				AudioClip clickAudio = Resources.Load ("Sound/Click", typeof(AudioClip))as AudioClip;
				NGUITools.PlaySound (clickAudio);
			}
			// A character can start reading the menu only once, because isReadMenu becomes true
			// when it first enters Waiting1. The state check stops a second tap while it is still
			// reading.
			if (!isReadMenu && currentState != CharacterState.CharacterWalking && currentState != CharacterState.CharacterReadMenu) {
				updateCharacterState (CharacterState.CharacterReadMenu);

			} 
		}

		
	}

	/// <summary>
	/// Converts the world bounds of the widget and its children to a screen rectangle, using the
	/// camera that renders the object's layer. The lower-left corner gives the origin and the
	/// difference of the two corners gives the size.
	/// </summary>
	Rect NGUIObjectToRect (GameObject go)
	{
		Camera cam = NGUITools.FindCameraForLayer (go.layer);
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds (go.transform);
		Vector3 min = cam.WorldToScreenPoint (bounds.min);
		Vector3 max = cam.WorldToScreenPoint (bounds.max);
		
		return new Rect (min.x, min.y, (max.x - min.x), (max.y - min.y));
	}



	#region char request 
	/// <summary>
	/// The tutorial always asks for the Cocacola prefab. Otherwise GamePublic.getDrink chooses.
	/// When it returns nothing, the character has no drink request, and serving the food alone
	/// clears the bubble.
	/// </summary>
	private void addDrinkToBubbleRequest (bool isHelp = false)
	{
		if (isHelp) {
			drinkRequest = Instantiate (Resources.Load ("Prefab/Cocacola"), Vector3.zero, Quaternion.identity)as GameObject;
		} else {
			drinkRequest = GamePublic.getDrink ();
		}
		
		if (drinkRequest) {
			drinkRequest.transform.parent = bubble.transform;
			drinkRequest.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			drinkRequest.transform.localPosition = new Vector3 (-163.7f, -132.98f, 0f);
			drinkRequest.SetActive (true);
			UIWidget getWidget = drinkRequest.GetComponent<UIWidget> ();
			getWidget.depth = 60;
		}
	}

	/// <summary>
	/// The tutorial always asks for Bakery1, named to match its help prefab. Otherwise
	/// GamePublic.getFood must return an object, since every step below uses it.
	/// </summary>
	private void addFoodToBubbleRequest (bool isHelp = false)
	{
		if (isHelp) {
			foodRequest = Instantiate (Resources.Load ("Prefab/Bakery1"), Vector3.zero, Quaternion.identity)as GameObject;
			foodRequest.name = "Bakery1";
		} else {
			foodRequest = GamePublic.getFood ();
			
		}
		foodRequest.transform.parent = bubble.transform;
		foodRequest.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		foodRequest.SetActive (true);
		foodRequest.transform.localPosition = new Vector3 (-127.47f, -153.73f, 0f);
		GameObject dishHelp = null;
		// Buns get a plate under them and a "Help-" hint prefab chosen by the food's name. If a
		// newest plate is saved, the plate uses that plate's display texture.
		if (foodRequest.tag == "Buns") {
			dishHelp = Instantiate (Resources.Load ("Prefab/HelpFood/Help-" + foodRequest.name), Vector3.zero, Quaternion.identity)as GameObject;
			GameObject plateGo = Instantiate (Resources.Load ("Prefab/Dia"), Vector3.zero, Quaternion.identity)as GameObject;
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestPlate")) {
				plateGo.GetComponent<UITexture> ().mainTexture = Resources.Load ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestPlate") + "_display_1")as Texture;
			}
			plateGo.transform.parent = foodRequest.transform;
			plateGo.transform.localScale = Vector3.one;
			plateGo.transform.localPosition = Vector3.zero;
			plateGo.GetComponent<UIWidget> ().depth = 30;
		} else if (foodRequest.name.StartsWith ("Salad")) {
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestLargerBowl")) {
				string lar = ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestLargerBowl")+"_display_1";
				foodRequest.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Game Play/"+lar )as Sprite;
			}
			dishHelp = Instantiate (Resources.Load ("Prefab/HelpFood/Help-" + foodRequest.name), Vector3.zero, Quaternion.identity)as GameObject;
		}
		if (dishHelp) {
			// Named "Help" so that removeFoodRequest can find this hint in the bubble and remove
			// it.
			dishHelp.name = "Help";
			dishHelp.transform.parent = bubble.transform;
			dishHelp.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			dishHelp.transform.localPosition = new Vector3 (-129.6501f, -65.6f, 0f);
			dishHelp.SetActive (true);
		}
	}

	/// <summary>
	/// Finds the bar in the current bubble, fills it, and shows the start texture. It must run
	/// after showBubbleSuggest has created the bubble.
	/// </summary>
	private void settingUpHappyBar ()
	{
		happyBar = bubble.transform.FindChild ("HappyBar").GetComponent<UIProgressBar> ();
		happyBar.value = 1f;

		changeHappyBarForegroundSpriteTo ("happybar_start");

	}

	private void changeHappyBarForegroundSpriteTo (string spriteName)
	{
		happyBar.transform.FindChild ("Foreground").GetComponent<UITexture> ().mainTexture = Resources.Load ("Game Play/" + spriteName) as Texture;
	}

	#endregion

	#region Item Activated
	/// <summary>
	/// Pauses this character's countdown and happy bar for the given number of seconds; timeBonus
	/// keeps counting during the pause. If two freezes overlap, the first to end clears the flag.
	/// </summary>
	public IEnumerator freezeCharacter (int seconds)
	{
		isFreeze = true;
		yield return new WaitForSeconds (seconds);
		isFreeze = false;
	}
	#endregion

	protected void addCharacterWinksAnimation()
	{
		UI2DSpriteAnimation anim2 = gameObject.transform.GetChild(0).gameObject.AddComponent<UI2DSpriteAnimation>();
		Sprite[] sp2 = null;
		// Thirteen frames at 2 fps make a 6.5 s loop: frame 1 held for 1.5 s, four frames over 2
		// s, then frame 1 held for 3 s.
		sp2 = new Sprite[13];
		sp2[0] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[1] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[2] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[3] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/2",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[4] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/3",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[5] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/4",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[6] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/5",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[7] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[8] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[9] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[10] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[11] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		sp2[12] = Instantiate(Resources.Load("character/character" + characterIndex + "/trangthai/nhay-mat/1",
		                                    typeof(Sprite)),Vector3.one,Quaternion.identity) as Sprite;
		anim2.enabled = true;
		anim2.framesPerSecond = 2;
		anim2.frames = sp2;
		anim2.Play();
	}

	/// <summary>
	/// Removes the animation component from the animated child through NGUITools.Destroy.
	/// </summary>
	protected void removeCharacterAnimation ()
	{
		NGUITools.Destroy(gameObject.transform.GetChild(0).gameObject.GetComponent<UI2DSpriteAnimation>());
	}
}
