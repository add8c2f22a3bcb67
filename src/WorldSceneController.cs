using UnityEngine;

/// <summary>
/// The world map's controller: each city under it is available once the profile has unlocked it.
/// </summary>
public class WorldSceneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		updateState ();
	}

	public void updateState () {
		foreach (Transform child in transform) {
			CityItemManager city = child.GetComponent<CityItemManager> ();
			if (city) {
				city.isAvaiableCity = GamePublic.isActiveCity (city.cityID);
			}
		}
	}
}
