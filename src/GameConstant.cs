using UnityEngine;

/// <summary>
/// Has no fields or logic, but Unity still calls its empty Update every frame.
/// </summary>
public class GameConstant : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
