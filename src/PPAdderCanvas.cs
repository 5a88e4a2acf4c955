/*
 * Popup for refilling PP. A watched reward ad adds one PP, and buying the user's ppPayID item
 * switches PPSystem to full mode. Either way OnAddSucceed is raised and the popup destroys itself.
 * Update shows "Full" or the time until the next PP.
 */
using UnityEngine;
using UnityEngine.UI;

public class PPAdderCanvas : SDKComponent {
	public RewardWatchAdButton WatchReward;
	public Text remainTime;
	public PPAdderCanvasEvent OnAddSucceed;
	public delegate void PPAdderCanvasEvent();
	// Use this for initialization
	void Start () {
		// WatchReward is optional; when set, its finish and click callbacks are routed to this
		// popup.
		if(WatchReward != null) {
			WatchReward.finishWatchAdAction = SuccessWatchADs;		
			WatchReward.availableActionButton = OnClickWatchVideo;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(PPSystem.Instance().isFull())
		{
			remainTime.text = "Full";
		}else
		{
			remainTime.text = PPSystem.Instance().GetTime();
		}
	}

	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem(this,Main.Sington().GetUserData().ppPayID);
	}

	public override void BuySucceeded()
	{
		PPSystem.Instance().SetToFullMode();
		if(OnAddSucceed != null)
			OnAddSucceed();

		OnClose();
	}

	void SuccessWatchADs()
	{
		PPSystem.Instance().AddPP(1);
		if(OnAddSucceed != null)
			OnAddSucceed();
		
		OnClose();
	}

	void OnClickWatchVideo(RewardWatchAdButton target) {
		SDKManager.Instance().WatchRewardAd(target);
	}

	public void OnClose()
	{
		Destroy(this.gameObject);
	}

}
