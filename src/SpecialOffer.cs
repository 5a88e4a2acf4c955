/*
 * Bills the store item named by key. On success it adds AddCoin money, asks the SDK to close
 * interstitials when removeAd is set, and hides the offer panel.
 */
using UnityEngine;

public class SpecialOffer : SDKComponent {
	public string key;
	public int AddCoin = 0;
	public bool removeAd = false;

	public void ClickBuy()
	{
		SDKManager.Instance().BillItem(this,key);
	}

	public override void BuySucceeded()
	{
		Main.Sington().GetUserData().money+=AddCoin;
		Debug.Log("BuyOK");

		if(removeAd)
		{
			SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		}

		UITween.HideTween("SpecialPanel");

	}
}
