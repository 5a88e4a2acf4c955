// Stand-in for the ads and billing layer (SDKManager, SDKComponent, RewardWatchAdButton): no reward
// ad is ever ready and every purchase stays unpaid, unless a test calls the Test* methods.
using System;
using UnityEngine;

public class SDKManager
{
    static readonly SDKManager instance = new SDKManager();
    bool adReady, purchasesPaid;
    public bool InterstitialsClosed { get; private set; }

    public static SDKManager Instance()
    {
        return instance;
    }

    public bool IsRewardAdReady()
    {
        return adReady;
    }

    // A watched ad completes at once, only when one is ready.
    public void WatchRewardAd(SDKComponent asker)
    {
        if (adReady) asker.OnRewardAdCompleted();
        else Debug.Log("SDK stand-in: no reward ad ready");
    }

    public void BillItem(SDKComponent buyer, string key)
    {
        if (purchasesPaid) buyer.BuySucceeded();
        else Debug.Log("SDK stand-in: purchase '" + key + "' not paid");
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        InterstitialsClosed = true;
    }

    // Test-only: nothing in the game, the host or a setting calls these.
    public void TestSetAdReady(bool ready)
    {
        adReady = ready;
    }

    public void TestSetPurchasesPaid(bool paid)
    {
        purchasesPaid = paid;
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void OnRewardAdCompleted() { }
}

public class RewardWatchAdButton : SDKComponent
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButton> availableActionButton;

    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
    }

    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null) finishWatchAdAction();
    }
}
