// Part of the example host, which plays the engine's part: the menu scenes and prefabs, built in code
// as the engine builds them from its scene and prefab files, with their buttons wired as those files do.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MenuScenes
{
    public static void Register()
    {
        // Help and Shop are registered with builders that add nothing, so loading them gives an
        // empty scene.
        EngineHost.RegisterScene("Cover", CoverScene);
        EngineHost.RegisterScene("LevelSelect", LevelSelectScene);
        EngineHost.RegisterScene("Garage", GarageScene);
        EngineHost.RegisterScene("Loading", LoadingScene);
        EngineHost.RegisterScene("Help", () => { });
        EngineHost.RegisterScene("Shop", () => { });
        EngineHost.RegisterPrefab("PPAddCanvas", PPAddCanvas);
        EngineHost.RegisterPrefab("WatchAdToUnlockItem", WatchAdToUnlockItem);
        EngineHost.RegisterPrefab("InfoWindowsCtrl", InfoWindow);
        EngineHost.RegisterPrefab("Map", MapItem);
        EngineHost.RegisterPrefab("Level", LevelItem);
        EngineHost.RegisterPrefab("Item", ShopItem);
        // Each "Car" key's game-data entry is read as a string-keyed dictionary with a string
        // "toshow". A "ShowBus/" prefab is then registered under that name, which builds an empty
        // object with the same name.
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            string show = (string)((Dictionary<string, object>)Main.Sington().GetGameDate()[key])["toshow"];
            // show is declared inside the loop, so each lambda keeps its own name.
            EngineHost.RegisterPrefab("ShowBus/" + show, () => Build.Make(show));
        }
    }

    static Transform Canvas(bool popups)
    {
        Transform ui = Build.Make("Canvas").transform;
        // BGM is a separate root object, not a child of the canvas. FWindow is added under the
        // canvas only when popups is true.
        Build.Make("BGM").AddComponent<BGMStayCtrl>();
        if (popups) Build.Make("FWindow", ui);
        return ui;
    }

    static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Build.Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Wire(GameObject go, UnityAction onClick)
    {
        // Unlike Build.Button, this turns an existing object into a button and always adds the
        // listener.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Toggle Switch(string name, Transform parent, UnityAction<bool> onChange)
    {
        Toggle t = Build.Make(name, parent).AddComponent<Toggle>();
        t.onValueChanged.AddListener(onChange);
        return t;
    }

    static Transform Panel(string name, Transform parent, bool shown = false)
    {
        UITween tween = Build.Make(name, parent).AddComponent<UITween>();
        tween.panelName = name;
        // A new object has scale one, so a shown panel stays visible and a hidden one starts at
        // zero scale. panelName always equals the object's name.
        if (!shown) tween.transform.localScale = Vector3.zero;
        return tween.transform;
    }

    /// <summary>
    /// Loads by path and casts the result to GameObject. Callers pass the names registered in
    /// Register, such as "Map", "Level" and "Item".
    /// </summary>
    static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

    static LevelListMaker Maker(string name, Transform parent, string item)
    {
        LevelListMaker m = Build.Make(name, parent).AddComponent<LevelListMaker>();
        m.item = Prefab(item);
        // The content child is stored as a RectTransform. LevelSelectScene later reuses it as
        // pagePanel.
        m.content = (RectTransform)Build.Make("content", m.transform).transform;
        return m;
    }

    static void Coins(Transform ui)
    {
        Coins c = Build.Make("Coins", ui).AddComponent<Coins>();
        // The Text goes on the Coins object itself, and the Shop button under it calls c.OnShop.
        c.text = c.gameObject.AddComponent<Text>();
        Build.Button("Shop", c.transform, c.OnShop);
    }

    static void CoverScene()
    {
        Transform ui = Canvas(false);
        Cover cover = Build.Make("Title", ui).AddComponent<Cover>();
        // Both the Cover and Setting panels start at zero scale. Only yojoShake below is made
        // shown.
        Transform main = Panel("Cover", cover.transform);
        Build.Button("Play", main, cover.OnPlayer);
        Build.Button("Settings", main, cover.OnSetting);
        Build.Button("Help", main, cover.OnHelp);
        Transform setting = Panel("Setting", cover.transform);
        // The two toggles are stored on cover, and each change calls its handler with the new
        // value.
        cover.music = Switch("Music", setting, cover.OnMusic);
        cover.sound = Switch("Sound", setting, cover.OnSound);
        Build.Button("Close", setting, cover.OnCloseSetting);
        MoreGameAnimation more = Build.Make("MoreGames", main).AddComponent<MoreGameAnimation>();
        more.hasObject = Build.Make("hasObject", more.transform);
        more.yoAnimation = Panel("yojoShake", more.hasObject.transform, true).gameObject.AddComponent<UiAnimation>();
        more.timeDuration = 3;
        // hasObject, yoAnimation and timeDuration are set first, so Fill only makes
        // MoreGameAnimation's references that are still null.
        Build.Fill(more);
        Build.Make("Ambience").AddComponent<SceneSoundPlay>();
    }

    static void LevelSelectScene()
    {
        Transform ui = Canvas(true);
        SceneSelect maps = Build.Make("SceneSelect", ui).AddComponent<SceneSelect>();
        // One canvas holds two parts: map selection, whose items use the "Map" prefab, and level
        // selection, whose items use the "Level" prefab.
        maps.sceneCreator = Maker("sceneCreator", maps.transform, "Map");
        maps.info = Text("info", maps.transform);
        Build.Button("Back", maps.transform, maps.OnBack);
        Build.Button("Next", maps.transform, maps.OnNext);
        Build.Button("Shake", maps.transform, maps.Sake);
        Build.Add<MapViewInfo>("MapViewInfo", ui);
        Panel("LockMapButton", ui);
        // The two buy positions mirror each other at x -150 and 150, both at y -300.
        Build.Make("BuyPosition1", ui).transform.localPosition = new Vector3(-150, -300, 0);
        Build.Make("BuyPosition2", ui).transform.localPosition = new Vector3(150, -300, 0);

        LevelSelect levels = Build.Make("LevelSelect", ui).AddComponent<LevelSelect>();
        levels.maker = Maker("maker", levels.transform, "Level");
        // pagePanel is the same RectTransform as the maker's content.
        levels.pagePanel = levels.maker.content;
        levels.pageSelect = Build.Add<SelectType1>("pageSelect", levels.transform);
        // TaskPanel starts hidden at zero scale and is stored on LevelSelect as taskPlane.
        TaskPlanel task = Panel("TaskPanel", levels.transform).gameObject.AddComponent<TaskPlanel>();
        levels.taskPlane = task;
        task.stars = Enumerable.Range(1, 3).Select(i => Build.Make("Star" + i, task.transform)).ToArray();
        GameObject weather = Build.Make("weatherImage", task.transform);
        weather.AddComponent<Image>();
        // weatherImage is a TwoStateButton on an object with an Image but no Button. Its four
        // icons follow the order Sunny, Cloudy, Rainy, Snowy.
        task.weatherImage = weather.AddComponent<TwoStateButton>();
        task.weatherImage.icons = Build.Sprites("Sunny", "Cloudy", "Rainy", "Snowy");
        // Fill runs after stars and weatherImage are set, so it only adds the rest.
        Build.Fill(task);
        Build.Button("Close", task.transform, levels.OnCloseTaskPanel);
        Build.Button("LevelsBack", levels.transform, levels.Back);
        Build.Button("Play", levels.transform, levels.OnPlay);
        Coins(ui);
    }

    static void GarageScene()
    {
        Transform ui = Canvas(true);
        Garage g = Build.Make("Garage", ui).AddComponent<Garage>();
        Transform t = g.transform;
        g.leftButton = Build.Button("Left", t, g.OnLeft).gameObject;
        g.rightButton = Build.Button("Right", t, g.OnRight).gameObject;
        Build.Button("Back", t, g.OnBack);
        Build.Button("Play", t, g.Play);
        Build.Button("PaintButton", t, g.PaintClick);
        Build.Button("WheelButton", t, g.WheelClick);
        Build.Button("BoardButton", t, g.BoardClick);
        Build.Button("UpgradeTab", t, g.UpgradeClick);
        Transform carLock = Panel("CarLock", t);
        // carNeedMoney is a Text inside the Buy button, which sits inside the hidden CarLock
        // panel.
        g.carNeedMoney = Text("carNeedMoney", Build.Button("Buy", carLock, g.BuyCar).transform);
        Text("CarNeedRealMoneyText", Build.Button("BuyReal", carLock, g.OnRealMoneyBuy).transform);
        Panel("OnlyMoney", carLock);
        // UpgradeButtonMask is itself shown but sits inside the hidden UpgradeButton panel, so its
        // parent's zero scale keeps it out of sight.
        Transform mask = Panel("UpgradeButtonMask", Panel("UpgradeButton", t), true);
        g.upDateNeedMoney = Text("upDateNeedMoney", Build.Button("Upgrade", mask, g.OnClickUpdate).transform);
        g.fullDateNeedMoney = Text("fullDateNeedMoney", Build.Button("FullUpgrade", mask, g.OnFullUpdate).transform);
        Build.Button("NoAdTip", mask, g.NoAdTip);
        // Each banner holds one item list with its notification name, all using the "Item" prefab.
        g.paints = ItemList("paints", Panel("PaintBanner", t), "ChangeColor");
        g.wheels = ItemList("wheels", Panel("WheelBanner", t), "ChangeWheel");
        g.borads = ItemList("borads", Panel("BoardBanner", t), "ChangeBoard");
        // Daily builds an inactive panel on the canvas, not under Garage.
        g.daily = Daily(ui);
        // Fill runs last, after every reference above is set, so it only creates Garage's
        // remaining ones.
        Build.Fill(g);

        OilSlider oil = Build.Make("OilSlider", ui).AddComponent<OilSlider>();
        oil.addButton = Build.Button("AddPP", oil.transform, oil.OnAdd).gameObject;
        // Makes ten cells, Cell1 to Cell10, with index 0 holding Cell1.
        oil.cells = Enumerable.Range(1, 10).Select(i => Build.Make("Cell" + i, oil.transform).AddComponent<Image>()).ToArray();
        oil.timeBar = Build.Make("timeBar", oil.transform);
        oil.needTimeText = Text("needTimeText", oil.timeBar.transform);
        Build.Fill(oil);

        Transform panel = Panel("SpecialPanel", ui);
        SpecialOffer offer = panel.gameObject.AddComponent<SpecialOffer>();
        offer.key = "special_offer";
        offer.AddCoin = 5000;
        offer.removeAd = true;
        Build.Button("BuyOffer", panel, offer.ClickBuy);
        GameObject badge = Build.Make("Offer", ui);
        SpecialOfferTime time = badge.AddComponent<SpecialOfferTime>();
        // The Offer badge itself becomes the button. It is wired after SpecialOfferTime exists, so
        // the press goes to time.OnShow.
        Wire(badge, time.OnShow);
        time.remainTime = Text("remainTime", badge.transform);
        // The remaining-time texts sit in three places: on the badge, in the offer panel, and on
        // the canvas.
        time.remainTime2 = Text("remainTime2", panel);
        time.remainShowTime = Text("remainShowTime", ui);
        Build.Button("CloseOffer", panel, time.OnClose);
        Coins(ui);
    }

    static ItemListCtrl ItemList(string name, Transform parent, string notification)
    {
        ItemListCtrl list = Build.Make(name, parent).AddComponent<ItemListCtrl>();
        list.notification = notification;
        list.item = Prefab("Item");
        return list;
    }

    static GameObject Daily(Transform ui)
    {
        GameObject daily = Build.Make("daily", ui);
        // The panel is made inactive before DailyBonusCtrl and the days are added to it.
        daily.SetActive(false);
        DailyBonusCtrl ctrl = daily.AddComponent<DailyBonusCtrl>();
        for (int i = 1; i <= 7; i++)
        {
            DayItem item = Build.Make("Day" + i, daily.transform).AddComponent<DayItem>();
            item.showAnimator = item.gameObject.AddComponent<Animator>();
            // Coins grow by 100 a day, for example 100 on day 1 and 700 on day 7.
            item.coins = 100 * i;
            // Fill creates day as a Text, which is then labelled "DAY 1" to "DAY 7".
            Build.Fill(item).day.text = "DAY " + i;
            ctrl.items.Add(item);
        }
        Build.Button("CloseDaily", daily.transform, ctrl.Close);
        return daily;
    }

    static void LoadingScene()
    {
        Loading loading = Build.Make("Loading").AddComponent<Loading>();
        // The bar sits under a fresh Canvas and refers to the Loading component on a separate root
        // object.
        LoadingBar bar = Build.Make("LoadingBar", Build.Make("Canvas").transform).AddComponent<LoadingBar>();
        bar.loading = loading;
        bar.text = bar.gameObject.AddComponent<Text>();
        Build.Fill(bar);
    }

    static GameObject MapItem()
    {
        GameObject go = Build.Make("Map");
        SceneButton b = go.AddComponent<SceneButton>();
        // The root itself is a button calling OnClick. It also holds two unlock buttons: one for
        // coins and one for real money.
        Wire(go, b.OnClick);
        b.buyButton = Build.Button("Unlock", go.transform, b.OnBuy).gameObject;
        b.needCoin = Text("needCoin", b.buyButton.transform);
        Build.Button("WhyNoAd", b.buyButton.transform, b.WhyNoAd);
        b.buyButton2 = Build.Button("UnlockUsd", go.transform, b.OnBuyByRealMoney).gameObject;
        b.needMoney = Text("needMoney", b.buyButton2.transform);
        Build.Fill(b);
        // This comes after Fill because view and lockImage are not set above and only exist once
        // Fill has made them.
        go.AddComponent<UnlockAnimate>().list = new[] { b.view.transform, b.lockImage.transform };
        return go;
    }

    static GameObject LevelItem()
    {
        GameObject go = Build.Make("Level");
        LevelIcon icon = go.AddComponent<LevelIcon>();
        Wire(go, icon.OnClick);
        // This comes after Wire, which added the Image that bgImage points at.
        icon.bgImage = go.GetComponent<Image>();
        icon.starSprites = Build.Sprites("Stars1", "Stars2", "Stars3");
        Build.Fill(icon);
        return go;
    }

    static GameObject ShopItem()
    {
        GameObject go = Build.Make("Item");
        ItemBuyButton b = go.AddComponent<ItemBuyButton>();
        Wire(go, b.OnClick);
        b.label = Text("label", go.transform);
        return go;
    }

    static GameObject PPAddCanvas()
    {
        GameObject go = Build.Make("PPAddCanvas");
        PPAdderCanvas c = go.AddComponent<PPAdderCanvas>();
        Button watch = Build.Button("WatchAd", go.transform, null);
        // The WatchAd button is created with no listener. RewardWatchAdButton is added first, so
        // its OnClick can then be hooked to the button.
        c.WatchReward = watch.gameObject.AddComponent<RewardWatchAdButton>();
        watch.onClick.AddListener(c.WatchReward.OnClick);
        Build.Button("BuyFull", go.transform, c.OnRealMoneyBuy);
        Build.Button("Close", go.transform, c.OnClose);
        NoADAvailable noAd = Build.Make("NoAd", go.transform).AddComponent<NoADAvailable>();
        Wire(noAd.gameObject, noAd.OnClick);
        Build.Fill(c);
        return go;
    }

    static GameObject InfoWindow()
    {
        GameObject go = Build.Make("InfoWindowsCtrl");
        InfoWindowsCtrl w = go.AddComponent<InfoWindowsCtrl>();
        w.info = Text("info", go.transform);
        w.yesButton = Build.Button("Yes", go.transform, w.OnYes).gameObject;
        w.noButton = Build.Button("No", go.transform, w.OnNo).gameObject;
        // Yes and OK both call OnYes.
        w.okButton = Build.Button("OK", go.transform, w.OnYes).gameObject;
        return go;
    }

    static GameObject WatchAdToUnlockItem()
    {
        GameObject go = Build.Make("WatchAdToUnlockItem");
        WatchAdToUnlockItem w = go.AddComponent<WatchAdToUnlockItem>();
        w.body = Build.Make("body", go.transform).transform;
        w.info = Text("info", w.body);
        w.itembuyText = Text("itembuyText", Build.Button("Buy", w.body, w.OnBuy).transform);
        // buttonimage is the Image that Build.Button adds to the WatchAd button.
        w.buttonimage = Build.Button("WatchAd", w.body, w.OnWatchAd).GetComponent<Image>();
        Build.Button("Close", w.body, w.Close);
        Sprite[] sprites = Build.Sprites("noad", "havead");
        w.noad = sprites[0];
        w.havead = sprites[1];
        return go;
    }
}
