using UnityEngine;

public class BuyPowerController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public void closeDialog() {
        Destroy(this.gameObject);
    }
    
	/// <summary>
	/// Opens the gem shop and closes this prompt.
	/// </summary>
	public void openGemsPanel() {
		GamePublic.openGemPanel ();
		
		Destroy (this.gameObject);
	}
}
