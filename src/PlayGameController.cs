using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The GamePlay scene's controller: runs the day, seats each arriving customer at one of the four
/// counter spots and takes the payments.
/// </summary>
public class PlayGameController : MonoBehaviour {
	public static bool isHelp;
	public static int totalStar;
	public static int totalPerson;
	public int helpb;
	// the customer at each counter spot, null while the spot is free
	private GameObject[] persons = new GameObject[4];

	// Use this for initialization
	void Start () {
		GamePublic.currentState = GamePublic.GameState.GameRunning;
		totalStar = 0;
		totalPerson = 0;
	}

	/// <summary>
	/// Seats a new customer at a random free spot; with all four spots taken nobody comes in.
	/// </summary>
	public void addPersonRandom (int charNo) {
		List<int> free = new List<int> ();
		for (int i = 0; i < persons.Length; i++) {
			if (persons [i] == null) {
				free.Add (i);
			}
		}
		if (free.Count == 0) {
			return;
		}
		int pos = free [Random.Range (0, free.Count)];
		GameObject person = Instantiate (Resources.Load ("Prefab/Customer"), Vector3.zero, Quaternion.identity) as GameObject;
		person.transform.parent = GameObject.Find ("UI Root/Camera/Panel").transform;
		person.transform.localScale = Vector3.one;
		MyCharacterController character = person.GetComponent<MyCharacterController> ();
		character.characterPos = pos;
		character.isFirst = totalPerson == 0;
		character.loadCharNo = charNo;
		persons [pos] = person;
		totalPerson++;
	}

	public void removePerson (GameObject person) {
		for (int i = 0; i < persons.Length; i++) {
			if (persons [i] == person) {
				persons [i] = null;
			}
		}
	}

	public void addCoin (int coin) {
		GamePublic.addCoins (coin);
	}

	public void GameResume () {
		if (GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
	}

	public void nextHelp () {
		helpb++;
	}
}
