/*
 * Fills three profile slots with each save's coins, gems, stars and highest chapter, and saves the
 * slot the player picks. Slot 0's keys carry no suffix and slot i's keys carry the digit i, so
 * slot 2's flag is Profile2. selectProfile takes the slot from the last character of the button
 * name, so "Profile3" becomes index 2. It saves that index as the last selected profile, marks the
 * slot as existing and loads the menu.
 */
using UnityEngine;
using FullSerializer;
public class ProfileController : MonoBehaviour {

	public GameObject[] profiles;

	// Use this for initialization
	void Start () {
		if(profiles!=null){
			string index = string.Empty;
			// Reads profiles[0..2], so the array needs at least three entries.
			for(int i = 0; i < 3; i++){
				if(i==0){
					index = string.Empty;
				}else{
					index = i+"";
				}
				GameObject profile = profiles[i];
				UILabel coinLabel = profile.transform.FindChild("GoldLabel").GetComponent<UILabel>();
				UILabel gemsLabel = profile.transform.FindChild("GemsLabel").GetComponent<UILabel>();
				UILabel starLabel = profile.transform.FindChild("StarLabel").GetComponent<UILabel>();
				UILabel chapterLabel = profile.transform.FindChild("ChapterLabel").GetComponent<UILabel>();

				// A slot without its Profile flag shows dashes instead of values.
				if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=Profile"+index)){
					Debug.Log (GamePublic.sceneObjectFile+"?tag=totalMoney"+index);
					coinLabel.text = GamePublic.getCoinsByProfile(i)+"";
					gemsLabel.text = GamePublic.getGemsByProfile(i)+"";
					starLabel.text = GamePublic.getStarsByProfile(i)+"";
					// Tag numbers k + 10*j run from 49 down to 10, each with this slot's suffix. The
					// first one found is the highest; j = 0 ends the j loop too.
					for(int j =GamePublic.NUMBER_CITY; j > 0;j--){
						// City 1 is searched even without a lastActiveCity key; higher cities need
						// that key.
						if(j==1 || ES2.Exists(GamePublic.sceneObjectFile+"?tag=lastActiveCity-"+j+index)){
							for(int k = 9; k>=0;k--){
								if(ES2.Exists(GamePublic.sceneObjectFile+ "?tag=lastDayUnlock"+(k+10*j)+index))
								{
									Debug.Log ("break break freaking");
									chapterLabel.text = "Chapter "+ (k+10*j);
									j = 0;
									break;
								}
							}
						}
					}					
				}else{
					coinLabel.text = "-";
					gemsLabel.text = "-";
					starLabel.text = "-";
					chapterLabel.text = "Chapter -";
					Debug.Log ("Not Found");
				}
			}	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void selectProfile(){
		string name = UIButton.current.name;
		int profile = int.Parse(name.Substring(name.Length-1));
		ES2.Save(profile-1,GamePublic.sceneObjectFile+"?tag=lastSelectProfile");
		int profileID = profile-1;
		ES2.Save(true,GamePublic.sceneObjectFile+"?tag=Profile"+(profileID>0?profileID+"":""));
		Application.LoadLevel("Menu");
		Debug.Log (profile);
	}
	
	public void backToMenu(){
		Application.LoadLevel("Menu");
	}

}
