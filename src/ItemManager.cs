using UnityEngine;

/// <summary>
/// Brews one drink item at a time; numItem counts ready items, numOrderItem counts queued orders,
/// and together they never exceed 3.
/// </summary>
public class ItemManager : MonoBehaviour {
	public int numItem;
	public bool isBuy;
	public int numOrderItem;
	public UIProgressBar progressBar;
	private float timeLeft;
	public bool isDisableItem; // disable item 
	// Use this for initialization
	void Start () {
		numItem = 0;
		numOrderItem = 0;
		isBuy = false;
		updateNumitem(numItem);
		progressBar = gameObject.transform.FindChild("Progress Bar").gameObject.GetComponent<UIProgressBar>();
	}
	/// <summary>
	/// Disable item
	/// </summary>
	public void setDisableItem () {
		// Every child except the progress bar is destroyed, so updateNumitem would find no
		// countLabel; a brewing order is dropped so the timer never calls it.
		foreach (Transform child in gameObject.transform) {
			if(child.gameObject.name != "Progress Bar") {
				Destroy(child.gameObject);
			}
		}
		isDisableItem = true;
		isBuy = false;
	}
	/// <summary>
	/// Update number item
	/// </summary>
	/// <param name="num">Number.</param>
	public void updateNumitem (int num) {
		// The ready sound plays only when the count is positive, so resetting to 0 in Start stays
		// silent.
		if(num > 0 ) {
			AudioClip clip = Resources.Load("Sound/drink_ready", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
		numItem = num;
		UILabel c = gameObject.transform.FindChild("countLabel").gameObject.GetComponent<UILabel>();
		c.text = numItem.ToString();
	}
	/// <summary>
	/// Buy Item In Shop.
	/// </summary>
	public void BuyItem () {
		if(isDisableItem) {
			return;
		}
		// Ready plus queued items are capped at 3, so a fourth tap is ignored.
		if(numItem + numOrderItem >= 3) {
			return;
		}
		numOrderItem ++;
		// Only the first order starts the timer; later orders wait in numOrderItem until the
		// current one finishes.
		if(!isBuy) {
			timeLeft = GamePublic.itemBuy_time; // set timeleft
			isBuy = true;
		}
	}
	void Update () {
		if(isBuy) {
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0 ) {
				// The order ends here: one item becomes ready, and the next queued order, if any,
				// restarts the full timer.
				updateNumitem(numItem + 1);
				isBuy = false;
				progressBar.value = 0;
				timeLeft = 0;
				numOrderItem --;
				if(numOrderItem > 0) {
					timeLeft = GamePublic.itemBuy_time; // set timeleft
					isBuy = true;
				}
			}
			else {
				//cap nhat progress bar
				progressBar.value = (GamePublic.itemBuy_time - timeLeft) / (GamePublic.itemBuy_time);
			}
		}
	}
}
