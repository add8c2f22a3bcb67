/*
 * Spawns new people on a repeating countdown whose length depends on the current city and level.
 * Start and addPerson work out the interval in the same way. A level offset n feeds the Paris
 * formula, each other city picks a fixed interval from grouped levels, and a saved unlocked power
 * shortens the result by ten percent. Update counts the timer down only while the game is running
 * and no help is shown. When it expires, addPerson resets the timer and then asks the sibling
 * PlayGameController to add a random person. In the first Paris level the component removes itself
 * once two people exist.
 */
using UnityEngine;

public class AddPersonController : MonoBehaviour
{
	/// <summary>
	/// Seconds until the next person is added. It is reassigned in full on each spawn, so any
	/// overshoot below zero is dropped rather than carried over.
	/// </summary>
	public float timeLeft;
	/// <summary>
	/// Level offset used only by the Paris formula. A level outside L1D1 to L10D1 leaves it at its
	/// previous value.
	/// </summary>
	public float n;

	public PlayGameController playgameController;
	// Use this for initialization	
	void Start () 
	{
		// Cached here, but addPerson fetches the component again itself.
		playgameController = this.gameObject.GetComponent<PlayGameController> ();
		// Offsets rise with level, e.g. L3D1 gives 6, so the Paris interval shrinks from 20 to 7
		// seconds across these levels.
		if (GamePublic.current_level == GamePublic.L1D1) {
			n = 0;
		} else if (GamePublic.current_level == GamePublic.L2D1) {
			n = 3f;
		} else if (GamePublic.current_level == GamePublic.L3D1) {
			n = 6f;
		} else if (GamePublic.current_level == GamePublic.L4D1) {
			n = 8f;
		} else if (GamePublic.current_level == GamePublic.L5D1) {
			n = 9f;
		} else if (GamePublic.current_level == GamePublic.L6D1) {
			n = 9f;
		} else if (GamePublic.current_level == GamePublic.L7D1) {
			n = 10f;
		} else if (GamePublic.current_level == GamePublic.L8D1) {
			n = 11f;
		} else if (GamePublic.current_level == GamePublic.L9D1) {
			n = 12f;
		} else if (GamePublic.current_level == GamePublic.L10D1) {
			n = 13f;
		}
		
		
		float frequencyBonus = 0;
		// A saved unlocked-power flag for this city with type 4 turns on a 10% shorter interval.
		// This key must match the one written where the power is unlocked.
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 4)) {
			frequencyBonus = 0.1f;
		} 
     


		if (GamePublic.current_city == GamePublic.PARIS) {
			// E.g. L3D1 gives 20 - 6 = 14 seconds before the bonus.
			timeLeft = 20f - n;
		} else if (GamePublic.current_city == GamePublic.NEW_YORK) {
			// L6D1 is in none of the groups here, so it falls to the else and gets the level 1 to
			// 3 interval; Tokyo below works the same way.
			if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
				timeLeft = 7f;
			} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1) {
				timeLeft = 6.5f;
			} else if (GamePublic.current_level == GamePublic.L7D1 || GamePublic.current_level == GamePublic.L8D1) {
				timeLeft = 6f;
			} else if (GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
				timeLeft = 5.5f;
			} else {
				timeLeft = 7f;
			}
		} else if (GamePublic.current_city == GamePublic.TOKYO) {
			if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
				timeLeft = 5f;
			} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1) {
				timeLeft = 4.8f;
			} else if (GamePublic.current_level == GamePublic.L7D1 || GamePublic.current_level == GamePublic.L8D1) {
				timeLeft = 4.6f;
			} else if (GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
				timeLeft = 4.5f;
			} else {
				timeLeft = 5f;
			}
		} else if (GamePublic.current_city == GamePublic.DUBAI) {
			// Dubai and Bahamas use one interval for every level.
			timeLeft = 4.5f; 
		} else if (GamePublic.current_city == GamePublic.BAHAMAS) {
			timeLeft = 4.25f;
		} else if (GamePublic.current_city == GamePublic.LONDON) {
			// London puts L7D1 with L4D1 and L5D1, and L6D1 falls to the else with 4 seconds.
			if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
				timeLeft = 4f;
			} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1 || GamePublic.current_level == GamePublic.L7D1) {
				timeLeft = 3.9f;
			} else if (GamePublic.current_level == GamePublic.L8D1 || GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
				timeLeft = 3.75f;
			} else {
				timeLeft = 4f;
			}
		} else if (GamePublic.current_city >= GamePublic.ROME) {
			if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
					timeLeft = 3.75f;
			} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1 || GamePublic.current_level == GamePublic.L7D1) {
					timeLeft = 3.5f;
			} else if (GamePublic.current_level == GamePublic.L8D1 || GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
					timeLeft = 3.25f;
			} else {
					timeLeft = 3.75f;
			}
		} else {
			// Reached only by cities not matched above. A level in none of the three ranges falls
			// back to GamePublic.time_add_newPerson.
			if (GamePublic.current_level >= GamePublic.L1D1 && GamePublic.current_level < GamePublic.L4D1 && GamePublic.current_city != GamePublic.PARIS) {
				timeLeft = 12f;
			}
			else if(GamePublic.current_level >= GamePublic.L5D1 && GamePublic.current_level <= GamePublic.L7D1 && GamePublic.current_city != GamePublic.PARIS){
				timeLeft = 11f;
			}
			else if(GamePublic.current_level >= GamePublic.L8D1 && GamePublic.current_level < GamePublic.L11D1 && GamePublic.current_city != GamePublic.PARIS){
				timeLeft = 10f;
			}
			else{
				timeLeft = GamePublic.time_add_newPerson;
			}
		}
		// Multiplies by 1 - frequencyBonus, e.g. Paris L3D1 with the power gives 14 - 1.4 = 12.6
		// seconds.
		timeLeft -= timeLeft*frequencyBonus;
		Debug.Log ("timeLeft:" + timeLeft);
	}
	
	/// <summary>
	/// Resets the countdown with the same city and level rules as Start, then spawns one person. A
	/// change to the timing has to be made in both places.
	/// </summary>
	void addPerson () {
		if (GamePublic.current_level == GamePublic.L1D1) {
				n = 0;
		} else if (GamePublic.current_level == GamePublic.L2D1) {
				n = 3f;
		} else if (GamePublic.current_level == GamePublic.L3D1) {
				n = 6f;
		} else if (GamePublic.current_level == GamePublic.L4D1) {
				n = 8f;
		} else if (GamePublic.current_level == GamePublic.L5D1) {
				n = 9f;
		} else if (GamePublic.current_level == GamePublic.L6D1) {
				n = 9f;
		} else if (GamePublic.current_level == GamePublic.L7D1) {
				n = 10f;
		} else if (GamePublic.current_level == GamePublic.L8D1) {
				n = 11f;
		} else if (GamePublic.current_level == GamePublic.L9D1) {
				n = 12f;
		} else if (GamePublic.current_level == GamePublic.L10D1) {
				n = 13f;
		}
		
		
		float frequencyBonus = 0;
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 4)) {
				frequencyBonus = 0.1f;
		} 
		
		if (GamePublic.current_city == GamePublic.PARIS) {
				timeLeft = 20f - n;
		} else if (GamePublic.current_city == GamePublic.NEW_YORK) {
				if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
					timeLeft = 7f;
				} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1) {
					timeLeft = 6.5f;
				} else if (GamePublic.current_level == GamePublic.L7D1 || GamePublic.current_level == GamePublic.L8D1) {
					timeLeft = 6f;
				} else if (GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
					timeLeft = 5.5f;
				} else {
					timeLeft = 7f;
				}
		} else if (GamePublic.current_city == GamePublic.TOKYO) {
				if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
					timeLeft = 5f;
				} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1) {
					timeLeft = 4.8f;
				} else if (GamePublic.current_level == GamePublic.L7D1 || GamePublic.current_level == GamePublic.L8D1) {
					timeLeft = 4.6f;
				} else if (GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
					timeLeft = 4.5f;
				} else {
					timeLeft = 5f;
				}
		} else if (GamePublic.current_city == GamePublic.DUBAI) {
				timeLeft = 4.5f; 
		} else if (GamePublic.current_city == GamePublic.BAHAMAS) {
				timeLeft = 4.25f;
		} else if (GamePublic.current_city == GamePublic.LONDON) {
				if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
					timeLeft = 4f;
				} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1 || GamePublic.current_level == GamePublic.L7D1) {
					timeLeft = 3.9f;
				} else if (GamePublic.current_level == GamePublic.L8D1 || GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
					timeLeft = 3.75f;
				} else {
					timeLeft = 4f;
				}
		} else if (GamePublic.current_city >= GamePublic.ROME) {
				if (GamePublic.current_level == GamePublic.L1D1 || GamePublic.current_level == GamePublic.L2D1 || GamePublic.current_level == GamePublic.L3D1) {
						timeLeft = 3.75f;
				} else if (GamePublic.current_level == GamePublic.L4D1 || GamePublic.current_level == GamePublic.L5D1 || GamePublic.current_level == GamePublic.L7D1) {
						timeLeft = 3.5f;
				} else if (GamePublic.current_level == GamePublic.L8D1 || GamePublic.current_level == GamePublic.L9D1 || GamePublic.current_level == GamePublic.L10D1) {
						timeLeft = 3.25f;
				} else {
						timeLeft = 3.75f;
				}
		} else {
				if (GamePublic.current_level >= GamePublic.L1D1 && GamePublic.current_level < GamePublic.L4D1 && GamePublic.current_city != GamePublic.PARIS) {
						timeLeft = 12f;
				}
				else if(GamePublic.current_level >= GamePublic.L5D1 && GamePublic.current_level <= GamePublic.L7D1 && GamePublic.current_city != GamePublic.PARIS){
						timeLeft = 11f;
				}
				else if(GamePublic.current_level >= GamePublic.L8D1 && GamePublic.current_level < GamePublic.L11D1 && GamePublic.current_city != GamePublic.PARIS){
						timeLeft = 10f;
				}
				else{
						timeLeft = GamePublic.time_add_newPerson;
				}
		}
		timeLeft -= timeLeft*frequencyBonus;
		Debug.Log ("timeLeft:" + timeLeft);
		
		PlayGameController playgameController = this.gameObject.GetComponent<PlayGameController> ();
		// The spawn comes after the timer reset, so Update counts down the fresh interval from the
		// next frame.
		playgameController.addPersonRandom (0);
		
		// Ends automatic spawning in the first Paris level once two people are present.
		// totalPerson is read after the spawn above, so it includes that person.
		if (PlayGameController.totalPerson == 2 && GamePublic.current_level == GamePublic.L1D1 && GamePublic.current_city == GamePublic.PARIS) {
				Destroy (this.gameObject.GetComponent<AddPersonController> ());
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Pausing or showing help freezes the timer, because Time.deltaTime is subtracted only in
		// this state.
		if (GamePublic.currentState == GamePublic.GameState.GameRunning && !PlayGameController.isHelp ) {
			timeLeft-=Time.deltaTime;
			if (timeLeft <= 0.0f) {
				addPerson();
			}
		}
	}
}
