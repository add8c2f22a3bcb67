using UnityEngine;

/// <summary>
/// Holds only empty Unity callbacks; attaching it adds no behaviour.
/// </summary>
public class SfxSoundManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
}
