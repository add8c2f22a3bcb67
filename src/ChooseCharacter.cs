/*
 * Shows two characters and highlights one of them. The chosen character's background sprite is
 * drawn above the other's, depth 3 against 1, and only its message and selection marker are
 * active. toggleCharacter runs once from Start, using the inspector value of characterSelect, and
 * again as a button handler, where the clicked button's name decides. The other two methods load
 * the play scene or the menu scene.
 */
using UnityEngine;
using FullSerializer;

public class ChooseCharacter : MonoBehaviour {

	public int characterSelect ;

	public GameObject blurBackground;
	public GameObject character1;
	public GameObject character2;

	public GameObject select1;
	public GameObject select2;

	public GameObject message1;
	public GameObject message2;



	// Use this for initialization
	void Start () {
		toggleCharacter ();
	}
	public void toggleCharacter(){
		blurBackground.SetActive (true);
		// UIButton.current is empty outside a button event, so on Start the serialized
		// characterSelect is kept.
		if (UIButton.current) {
			// A button named "Boy" gives 2, and any other name gives 1.
			if (UIButton.current.name == "Boy") {
				characterSelect = 2;
			} else {
				characterSelect = 1;
			}
		}
		Debug.Log ("====PRINONO====\n Character Select "+characterSelect);
		// Any value other than 1, including 0, takes the second branch.
		if ( characterSelect == 1) {

			UISprite bgCharacter2 = character2.transform.FindChild("Background").GetComponent<UISprite>();
			bgCharacter2.depth = 1;

			UISprite bgCharacter1 = character1.transform.FindChild("Background").GetComponent<UISprite>();
			bgCharacter1.depth = 3;

			message2.SetActive(false);
			select2.SetActive(false);

			message1.SetActive(true);
			select1.SetActive(true);
		} else {


			UISprite bgCharacter2 = character2.transform.FindChild("Background").GetComponent<UISprite>();
			bgCharacter2.depth = 3;
			UISprite bgCharacter1 = character1.transform.FindChild("Background").GetComponent<UISprite>();
			bgCharacter1.depth = 1;
			
			message2.SetActive(true);
			select2.SetActive(true);
			
			message1.SetActive(false);
			select1.SetActive(false);
		}
	}
	public void goToGamePlay(){
		Application.LoadLevel ("GamePlay");
	}
	public void backToPrevScene(){
		Application.LoadLevel ("Menu");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
