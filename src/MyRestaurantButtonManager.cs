/*
 * Opens the restaurant customization panel on a button press: plays a click sound, instantiates
 * the MyRestaurantPanel prefab, parents it under the UI panel and resets its local scale and
 * position so it sits centered at unit size.
 */
using UnityEngine;

public class MyRestaurantButtonManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void openMyRestaurant () {
		AudioClip clip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(clip);
		GameObject myRestaurant = (GameObject)Instantiate(Resources.Load ("Prefab/MyRestaurantPanel"),Vector3.zero,Quaternion.identity);
		GameObject panel = GameObject.Find("UI Root/Camera/Panel");
		myRestaurant.transform.parent = panel.transform;
		myRestaurant.SetActive(true);
		myRestaurant.transform.localScale = Vector3.one;
		myRestaurant.transform.localPosition = Vector3.zero;
	}
}
