/*
 * Survives scene loads while it downloads text from GamePublic.urlratting. When the request has no
 * error, the text is saved under the Ratting tag. Then, whether or not it succeeded, it activates
 * menuController and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RattingDownloadObject : MonoBehaviour {
	public GameObject menuController;

	// Use this for initialization
	void Start () {
		StartCoroutine(startRatting());
	}
	
	public void Awake() {
		DontDestroyOnLoad(this.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator startRatting(){
		WWW www = new WWW(GamePublic.urlratting);
		yield return www;
		if (string.IsNullOrEmpty(www.error)){
			ES2.Save(www.text,GamePublic.sceneObjectFile+ "?tag=Ratting");

			Debug.Log (" == save ratting == ");
			Debug.Log (www.text);
		}
		menuController.SetActive (true);
		Destroy (this.gameObject);
		
	}
}
