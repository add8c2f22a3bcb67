using UnityEngine;

public class ResetMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clears only the selected profile's keys; the profile suffix follows the index, as in
	/// "totalStar17" plus suffix. Cities 1..4 and indices 10..49 are cleared, then character choice
	/// loads.
	/// </summary>
	public void resetGame(){
		removeKey(GamePublic.sceneObjectFile+ "?tag=totalGem"+GamePublic.selectProfile);
		removeKey(GamePublic.sceneObjectFile+ "?tag=totalMoney"+GamePublic.selectProfile);
		for(int i = 1; i <=GamePublic.NUMBER_CITY; i++){
			removeKey(GamePublic.sceneObjectFile+ "?tag=lastActiveCity-"+i+GamePublic.selectProfile);
		}
		for(int i = 10; i < 50; i++){
			removeKey(GamePublic.sceneObjectFile+ "?tag=totalStar"+i+GamePublic.selectProfile);
			removeKey(GamePublic.sceneObjectFile+ "?tag=lastDayUnlock"+i+GamePublic.selectProfile);
		}
		Application.LoadLevel("ChooseCharacter");
	}
	public void removeKey(string key){
		// Skips absent keys, so a partly filled slot resets without error.
		if(ES2.Exists(key)){	
			ES2.Delete(key);
		}
	}
	public void closeDialog(){
		Destroy (this.gameObject);
	}
}
