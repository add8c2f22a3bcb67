using UnityEngine;
using Soomla;
using Soomla.Store;

/// <summary>
/// Holds one city's ID, an availability flag and its coin and gem prices.
/// </summary>
public class CityItemManager : MonoBehaviour {
	public bool isAvaiableCity;

	public string cityID;
	public int coinBuy;
	public int gemBuy;



	// Use this for initialization
	void Start () {
	
	}
	public void checkEnable()
	{
	

	}
	public void setDisableItem(bool isDisable)
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
