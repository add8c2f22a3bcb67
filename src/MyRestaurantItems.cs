/*
 * Drives one purchasable decoration tile in the restaurant panel. Ownership is stored in ES2 under
 * a tag equal to imageName, and checkBuyState reads it and hides the price and lock. Select clears
 * every RestaurantItem-tagged tile, highlights this one, and then either records it as the newest
 * item of its category or shows the panel's purchase button. buyItem saves ownership before
 * recording it as newest.
 */
using UnityEngine;
using System.Collections.Generic;
using ES2Types;

public class MyRestaurantItems : MonoBehaviour {
	public string imageName;
	public int price;
	public bool isBought;
	public bool isSelected;
	public GameObject textureSelect;
	public GameObject priceLabel;
	public GameObject unlock;
	public GameObject stouch;
	public MyRestaurantPanelController mrpc;


	private static Dictionary<string,int> gi;

	// Use this for initialization
	void Start () {
		checkBuyState();
		isSelected =false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void disableSelect () {
		isSelected = false;
		textureSelect.SetActive(false);
		stouch.SetActive(false);
	}
	public void Select () {
		AudioClip clip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(clip);
		if(isSelected == false) {

			// FindGameObjectsWithTag returns only active objects. This tile is cleared too and
			// then selected again below.
			foreach(GameObject g in GameObject.FindGameObjectsWithTag("RestaurantItem")) {
				MyRestaurantItems mri = g.GetComponent<MyRestaurantItems>();
				if(mri != null) {
					mri.disableSelect();
				}
			}
			Debug.Log("Selected " + imageName);
			isSelected = true;
			textureSelect.SetActive(true);
			stouch.SetActive(true);
			textureSelect.GetComponent<UITexture>().enabled = true;
			checkBuyState();
			if(isBought) {
				mrpc.purchaseButton.SetActive(false);
				saveNewestItem();
			}else {
				mrpc.purchaseButton.SetActive(true);
			}

		}

	}
	public void checkBuyState () {
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag="+imageName)) {
			isBought=ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag="+imageName);
		}
		if(isBought) {
			priceLabel.SetActive(false);
			unlock.SetActive(false);
		}
	}
	public void buyItem () {
		Debug.Log("Đã mua "+ imageName);
		ES2.Save(true, GamePublic.sceneObjectFile+"?tag="+imageName);
		saveNewestItem();
		checkBuyState();
	}
	public void saveNewestItem () {
		string userNameSplit = string.Empty;
		// Strips the trailing digit: "p3" gives "p". The ten-suffixed names drop two characters,
		// so "p10" gives "p". Names containing "tb" split on '_': "x_tb12" gives user part "x" and
		// category "tb1".
		string nameShort = imageName.Substring(0,imageName.Length-1);
		if(imageName == "lb10" ||imageName == "p10" ||imageName =="sb10" ||imageName == "st10") {
			nameShort = imageName.Substring(0,imageName.Length-2);
		}
		if(imageName.Contains("tb")) {
			string[] split = imageName.Split('_');
			userNameSplit = split[0];
			nameShort = split[1].Substring(0,split[1].Length-1);

		}
		// A category matching no case saves nothing.
		switch (nameShort) {
		case "tb"://big table
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestTable_"+userNameSplit);
			break;
		case "tb1"://big table
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestTable_"+userNameSplit);
			break;
		case "st"://small table
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestSmallTable");
			break;
		case "p": // plate
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestPlate");
			break;
		case "sb": // small bowl
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestSmallBowl");
			break;
		case "lb"://large bowl
			ES2.Save(imageName,GamePublic.sceneObjectFile+"?tag=newestLargerBowl");
			break;
		}
	}
}
