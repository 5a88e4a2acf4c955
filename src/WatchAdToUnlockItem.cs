/*
 * Popup offering an item by purchase or by reward ad; only one exists at a time. AddInfo destroys
 * any earlier popup, spawns the prefab under the FWindow object, fills its texts, and stores a
 * target with two method names. Buying or finishing the ad sends the matching message to the
 * target and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdToUnlockItem : SDKComponent {
	static WatchAdToUnlockItem sington;
	public Text info;
	public Transform body;
	public GameObject messTarget;
	public string buyFunction;
	public string watchadFunction;
	public Text itembuyText;
	public Image buttonimage;

	public Sprite noad;
	public Sprite havead;

	public void OnBuy()
	{		
		// SendMessage calls the named method on the target's components; by default it logs an
		// error if no component has it.
		messTarget.SendMessage(buyFunction);
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		if(SDKManager.Instance().IsRewardAdReady()) {
			buttonimage.sprite = havead;
		} else {
			buttonimage.sprite = noad;
		}	
	}

	public void OnWatchAd()
	{
		// An empty watchadFunction, which is the AddInfo default, makes the ad button do nothing.
		if(watchadFunction != "")
		{
			if(SDKManager.Instance().IsRewardAdReady())
			{
				SDKManager.Instance().WatchRewardAd(this);
			}else
			{
				InfoWindowsCtrl.AddInfo(this.gameObject,"No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.");
			}
		}
	}

	public override void OnRewardAdCompleted()
	{
		messTarget.SendMessage(watchadFunction);
		Destroy(this.gameObject);
	}

	public void Close()
	{
		Destroy(this.gameObject);
	}

	public static void AddInfo(GameObject target, string info, string itemtext="", string buyFunction="", string watchadFunction="")
	{
		if(sington != null)
		{
			Destroy(sington.gameObject);
		}

		sington = ((GameObject)Instantiate(Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
		sington.transform.parent = GameObject.Find("FWindow").transform;
		sington.transform.localScale = Vector3.one;
		sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		sington.info.text = info;
		sington.itembuyText.text = itemtext;
		sington.messTarget = target;
		sington.buyFunction = buyFunction;
		sington.watchadFunction = watchadFunction;
	}

}
