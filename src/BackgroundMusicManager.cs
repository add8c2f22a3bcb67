/*
 * Keeps the music on/off setting, stored under the enableSound key, in step with an AudioSource
 * and a button texture. UpdateState reads the saved flag and applies it. toggleMusicStage flips
 * and saves it, and either drives this object's own AudioSource directly or, when there is none,
 * refreshes itself and the manager on the BackgroundMusic object (or musicButton) so the playing
 * music follows.
 */
using UnityEngine;

public class BackgroundMusicManager : MonoBehaviour 
{
	public bool isEnableSound;
	public UITexture texture;
	void Start()
	{
		UpdateState ();
	}
	public void UpdateState() {
		// Sound defaults to on when no setting has been saved yet.
		isEnableSound = true;
		AudioSource aus = this.gameObject.GetComponent<AudioSource>();
		if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=enableSound")) {
			isEnableSound = ES2.Load<bool>(GamePublic.sceneObjectFile + "?tag=enableSound");
		}
		
		if (aus) {
			if (!isEnableSound) {
				aus.Pause();
			} else {
				aus.Play();
			}
		}
		if (!isEnableSound) {
			// The object named musicButton uses a different pair of images from other music
			// toggles.
			if (this.gameObject.name == "musicButton") {
				texture.mainTexture = Resources.Load("MenuScene/music_off") as Texture;
			}
			else{
				texture.mainTexture = Resources.Load("MenuScene/music-off1") as Texture;
			}
		} else {
			if (this.gameObject.name == "musicButton") {
				texture.mainTexture = Resources.Load("MenuScene/button-music") as Texture;
			}
			else
			{
				texture.mainTexture = Resources.Load("MenuScene/MUSIC") as Texture;
			}
		}
	}
	
	public void toggleMusicStage() {
		AudioClip sound = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(sound);
		Debug.Log ("toggle music stage");
		UIButton ubtn = this.gameObject.GetComponent<UIButton>();
		AudioSource aus = this.gameObject.GetComponent<AudioSource>();
		
		if (aus) {
			if (isEnableSound) {
				if (this.gameObject.name == "musicButton") {
					texture.mainTexture =  Resources.Load("MenuScene/music_off") as Texture;
				}
				else{
					texture.mainTexture = Resources.Load("MenuScene/music-off1") as Texture;
				}
				aus.Pause();
			} else {
				 if (this.gameObject.name == "musicButton") {
					texture.mainTexture = Resources.Load("MenuScene/button-music") as Texture;
				 }
				 else
				 {
					texture.mainTexture = Resources.Load("MenuScene/MUSIC") as Texture;
				 }
				aus.Play();
			}
			
			// Flipped only after the texture and playback are switched, because those branches
			// test the old value.
			isEnableSound = !isEnableSound;
			
			ES2.Save(isEnableSound, GamePublic.sceneObjectFile + "?tag=enableSound");
		} else {
			isEnableSound = !isEnableSound;
			
			ES2.Save(isEnableSound, GamePublic.sceneObjectFile + "?tag=enableSound");
			
			// With no AudioSource of its own, this button relies on the object carrying the music.
			// musicButton is the fallback when no BackgroundMusic object is found.
			GameObject mComponentObject = GameObject.Find ("BackgroundMusic");
			if (!mComponentObject) {
				mComponentObject=GameObject.Find ("musicButton");
			}
			
			BackgroundMusicManager bgmm = mComponentObject.GetComponent<BackgroundMusicManager>();
			UpdateState();
			if (bgmm) {
				bgmm.UpdateState();
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
