/*
 * Makes objects tagged CatoloryButton act as a single-choice tab group for
 * MyRestaurantPanelController. Selecting one clears every button, marks the clicked one and sets
 * the panel's category from the button name. checkState then shows that category's grid items and
 * swaps the selected button to its highlighted texture.
 */
using UnityEngine;

public class CatoloryButtonManager : MonoBehaviour 
{
    public UITexture nomal;
    public UITexture select;
    
    public bool isSelectButton = false;
    
    public MyRestaurantPanelController mrpc;
	// Use this for initialization
	void Start () 
    {
        this.checkState();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    public void disableSelect() {
        this.isSelectButton = false;
		 nomal.transform.gameObject.SetActive(true);
		 select.transform.gameObject.SetActive(false);
     }
    
    public void onSelect() {
                
        // UIButton.current is the NGUI button whose click is being handled.
        UIButton ubtn = UIButton.current;
                
        // Clicking the button that is already selected skips the reset and only refreshes the
        // display.
        if (!ubtn.gameObject.GetComponent<CatoloryButtonManager>().isSelectButton) {
            foreach (GameObject gobj in GameObject.FindGameObjectsWithTag("CatoloryButton")) {
                CatoloryButtonManager cbm = gobj.GetComponent<CatoloryButtonManager>();
                if (cbm) {
                    cbm.disableSelect();
                }
            }
            
            this.isSelectButton = true;
            if (ubtn.name == "TableButton") {
                mrpc.catolory = "Table";
            }
            else if(ubtn.name == "SmallTableButton"){
                mrpc.catolory = "SmallTable";
            }
            else if(ubtn.name == "PlateButton"){
                mrpc.catolory = "Plate";
            }
            else if(ubtn.name == "LargerBowlButton"){
                mrpc.catolory = "LargerBowl";
            }
            
        }
        this.checkState();
    }
    
    // update content of grid  
    public void checkState() {            
        foreach (GameObject gobj in GameObject.FindGameObjectsWithTag("CatoloryButton")) {
            // Drops the last six characters, the "Button" suffix, e.g. PlateButton gives Plate.
            // Every tagged object's name needs at least six characters, or Substring throws.
            string catolory = gobj.name.Substring(0,gobj.name.Length - 6);
                
            if (gobj.GetComponent<CatoloryButtonManager>().isSelectButton) {
                mrpc.showGridItems(catolory);
				
				gobj.GetComponent<CatoloryButtonManager>().nomal.transform.gameObject.SetActive(false);
 				gobj.GetComponent<CatoloryButtonManager>().select.transform.gameObject.SetActive(true);
            }
        }
    }
}
