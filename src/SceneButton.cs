/*
 * Drives one map-selection button. LoadData fills its texts, image and lock state from a SceneData
 * record. FreashSceneChoose, raised through NotificationCenter, highlights the button and moves
 * the buy buttons onto it when it is the user's current scene. Unlocking comes from BuyYes
 * spending in-game money, a finished rewarded ad or a completed purchase; each marks the record
 * unlocked, selects the map, reloads the visuals and broadcasts the refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class SceneButton : SDKComponent
{
    public Text sceneName;
    public Text needCoin;
    public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;

    public GameObject buyButton;
    public GameObject buyButton2;

    public GDESceneDataData data;

    // Use this for initialization
    void Awake()
    {
        // Registering in Awake means refresh notifications can arrive before LoadData, which is
        // why FreashSceneChoose returns while data is null.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    }

    public  void LoadData(string key)
    {
        Main.Sington().GetGameDate().TryGetCustom<string, object, GDESceneDataData>(key, out data);
        view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
        needCoin.text = "" + data.money;
        needMoney.text = "" + data.usd;
        sceneName.text = data.sceneShowName.ToUpper();
        if (data.isunlcok)
        {
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);

            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else
        {
            // Locked maps are tinted by white times 0.5, which halves alpha as well as colour, and
            // show the lock icon and both buy buttons.
            view.color = Color.white * 0.5f;
            lockImage.gameObject.SetActive(true);

            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
        // Moving the buy buttons to this button's parent lets FreashSceneChoose place them apart
        // from the button itself.
        buyButton.transform.parent = transform.parent;
        buyButton2.transform.parent = transform.parent;

    }

    void FreashSceneChoose()
    {
        if (data == null)
            return;
        if (Main.Sington().GetUserData().nowScene == data.Key)
        {
            outLine.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
            // The selected button moves its buy buttons onto the BuyPosition1 and BuyPosition2
            // anchors; every other button parks its pair at y -100000, out of view.
            buyButton.transform.position = GameObject.Find("BuyPosition1").transform.position;
            buyButton2.transform.position = GameObject.Find("BuyPosition2").transform.position;

        }
        else
        {
            outLine.gameObject.SetActive(false);
            buyButton.transform.position = new Vector3(0, -100000, 0);
            buyButton2.transform.position = new Vector3(0, -100000, 0);
        }

        // Only the selected button updates MapViewInfo, passing true when the map is locked, and
        // shows the LockMapButton tween while it stays locked.
        if (Main.Sington().GetUserData().nowScene == data.Key)
        {
            FindObjectOfType<MapViewInfo>().Show(view.sprite, data.sceneShowName.ToUpper(), !data.isunlcok);
            if (data.isunlcok)
            {
                UITween.HideTween("LockMapButton");
            }
            else
            {
                UITween.ShowTween("LockMapButton");
            }
        }
    }

    /// <summary>
    /// Tapping the selected map again loads the garage, but only when it is unlocked. Any tap also
    /// selects the map; another map starts at its first level, as levels are numbered within a map.
    /// </summary>
    public void OnClick()
    {
        if (data.isunlcok)
        {
            if (Main.Sington().GetUserData().nowScene == data.Key)
            {
                Loading.LoadScene("Garage", "Loading");
            }
        }
        if (Main.Sington().GetUserData().nowScene != data.Key)
            Main.Sington().GetUserData().nowlevel = 1;
        Main.Sington().GetUserData().nowScene = data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    public void OnBuy()
    {
        // Opens a confirm dialog that names BuyYes as the handler for yes.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this MAP?", "BuyYes", false);
    }

    public void WhyNoAd()
    {
        InfoWindowsCtrl.AddInfo(gameObject, "No Ad Available\n PLEASE CHECK YOUR INTERNET CONNECTION", "", true);
    }

    public void OnBuyByRealMoney()
    {
        Debug.Log(data.paykey);
        SDKManager.Instance().BillItem(this, data.paykey);
    }

    public override void OnRewardAdCompleted()
    {
        // A completed rewarded ad unlocks the map without charge, with the same steps as a
        // purchase.
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    public override void BuySucceeded()
    {
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    private void BuyYes()
    {
        // Spends in-game money only when the balance covers the price; otherwise offers the shop
        // through the GoShop handler.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData(data.Key);
            MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }
}
