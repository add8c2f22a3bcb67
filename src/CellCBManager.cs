/*
 * Fills one daily reward cell with its day number, its gem amount, and a claimed or locked look.
 */
using UnityEngine;

public class CellCBManager : MonoBehaviour {
	public UILabel daylabel;
	public UILabel daygems;
	public UITexture typeTexture;
	public GameObject lockTexture;
	public GameObject tomorrowTexture;

	// Use this for initialization
	void Start () {
	}
	
	public void setActiveWithDay(bool isBought, int day, bool isTomorrow) {
		UITexture uiTextureBG = this.gameObject.GetComponent<UITexture>();
		daylabel.text = "Day " + day;
		daygems.text = day + " GEMS";
		
		if (isBought == true) {
			uiTextureBG.mainTexture = Resources.Load("ComeBack/Background_on") as Texture;
			typeTexture.mainTexture = Resources.Load("ComeBack/tickOK",typeof(Texture)) as Texture;
			lockTexture.SetActive (false);
		} else {
			uiTextureBG.mainTexture = Resources.Load("ComeBack/Background_off") as Texture;
			// Unclaimed days use gem images numbered from zero, e.g. day 3 loads ComeBack/gem2.
			typeTexture.mainTexture = Resources.Load("ComeBack/gem"+ (day-1),typeof(Texture)) as Texture;
			lockTexture.SetActive (true);
		}
		
		if (isTomorrow) {
			tomorrowTexture.SetActive (true);
		} else {
			tomorrowTexture.SetActive (false);
		}
		// Resizes the icon to the newly loaded image's native size, so it has to run after the
		// texture is set.
		typeTexture.MakePixelPerfect ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
