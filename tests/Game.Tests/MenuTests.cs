/*
 * Holds the shared menu-test helpers and the screen-by-screen menu tests. MenuTest adds to
 * HostTest lookups that read Unity state directly: the loaded scene name, whether a panel is shown
 * judged by its scale, the open popup text, objects by type and game data by key. It also provides
 * Clock for faking saved deadlines and Garage for a Garage start with a chosen coin count.
 * MenuTests walks Cover, LevelSelect, Garage, Loading and ingame through Start and Run, using the
 * SDKManager test switches to make ads ready or purchases paid and checking that nothing is
 * granted before that.
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Helpers of the menu tests: scene name, shown panels, popups, data lookups, clock values.</summary>
public abstract class MenuTest : HostTest
{
    protected static string Scene { get { return Application.loadedLevelName; } }
    /// <summary>
    /// A panel counts as shown only when its local scale is exactly one, so a panel scaled to zero,
    /// or caught mid-scale, reads as hidden; this is why tests wait before checking.
    /// </summary>
    protected bool Shown(string name) { return Find(name).transform.localScale == Vector3.one; }
    /// <summary>
    /// This is null when no InfoWindowsCtrl exists in the scene, so asserting its text also checks
    /// that a popup opened.
    /// </summary>
    protected static string Popup { get { return Object.FindObjectOfType<InfoWindowsCtrl>()?.info.text; } }
    protected static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }
    /// <summary>
    /// Single throws unless exactly one SceneButton has the key, so a missing or duplicated map
    /// fails the test here.
    /// </summary>
    protected static SceneButton Map(string key) { return Object.FindObjectsOfType<SceneButton>().Single(b => b.data.Key == key); }
    protected static LevelIcon[] Levels { get { return Object.FindObjectsOfType<LevelIcon>(); } }

    protected static T Data<T>(string key) where T : IGDEData, new()
    {
        T data;
        // The result of TryGetCustom is not checked, so a missing key returns whatever the out
        // value was set to.
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        return data;
    }

    /// <summary>A saved deadline value as PPSystem and SpecialOfferTime write them, seconds from now.</summary>
    protected static string Clock(double seconds)
    {
        // Returns the seconds from DateTime.MinValue to the target time as text; for example,
        // Clock(-1) is one second before now, which the tests use to mark a deadline as passed.
        DateTime at = DateTime.Now.AddSeconds(seconds);
        return (at - DateTime.MinValue).TotalSeconds.ToString();
    }

    /// <summary>Opens Garage with today's bonus already taken and the given coins.</summary>
    protected void Garage(int money)
    {
        Start("Garage");
        // Today's date stamp marks the daily bonus as taken, so the second Start opens Garage
        // without paying it and with exactly the given coins.
        PlayerPrefs.SetString("DailyBonusDay", DateTime.Now.ToString("yyyyMMdd"));
        User.money = money;
        Start("Garage");
    }
}

public class MenuTests : MenuTest
{
    [Fact]
    public void Cover_SwitchesAreSavedAndPlayOpensHelpOnceThenLevelSelect()
    {
        Start("Cover");
        // Sound and Music are switched off and the first Play goes to Help; after a restart both
        // toggles stay off, Play goes to LevelSelect, and Help still opens Help.
        Run("click Sound", "click Music", "click Play", "wait 2.1");
        Assert.Equal("Help", Scene);
        Start("Cover");
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.False(Get<Toggle>("Music").isOn);
        Run("click Play", "wait 2.1");
        Assert.Equal("LevelSelect", Scene);
        Start("Cover");
        Run("click Help", "wait 2.1");
        Assert.Equal("Help", Scene);
    }

    [Fact]
    public void Coins_FollowsTheUsersCoinsAndOpensShop()
    {
        Start("LevelSelect");
        Run("wait 0.1");
        // The label starts at 1000 and follows a direct change to User.money within half a second,
        // with no restart.
        Assert.Equal("1000", Get<Text>("Coins").text);
        User.money = 1234;
        Run("wait 0.5");
        Assert.Equal("1234", Get<Text>("Coins").text);
        Run("click Shop", "wait 2.1");
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void MapChoice_PressSelectsSecondPressOnUnlockedOpensGarage()
    {
        Start("LevelSelect");
        Assert.Equal(2, Object.FindObjectsOfType<SceneButton>().Length);
        Assert.True(Map("City").outLine.gameObject.activeSelf);
        // One press on Map#2 selects Snow: the outline and info texts move to it, and because it
        // is locked the lock mark shows and its two buy buttons sit on the BuyPosition markers.
        Run("click Map#2", "wait 0.4");
        SceneButton snow = Map("Snow");
        Assert.Equal("Snow", User.nowScene);
        Assert.True(snow.outLine.gameObject.activeSelf);
        Assert.False(Map("City").outLine.gameObject.activeSelf);
        Assert.Equal("Icy mountain roads.", Get<Text>("info").text);
        Assert.Equal("SNOW HILLS", One<MapViewInfo>().mapName.text);
        Assert.True(One<MapViewInfo>().lockMark.activeSelf);
        Assert.True(Shown("LockMapButton"));
        Assert.Equal(Find("BuyPosition1").transform.position, snow.buyButton.transform.position);
        Assert.Equal(Find("BuyPosition2").transform.position, snow.buyButton2.transform.position);
        Run("click Shake");
        // Right after Shake, the lock image's x scale must be below one.
        Assert.True(snow.lockImage.transform.localScale.x < 1);
        // The first press on City only selects it; a second press on the selected, unlocked map
        // opens Garage.
        Run("click Map#1");
        Assert.Equal("LevelSelect", Scene);
        Run("click Map#1", "wait 1");
        Assert.Equal("Garage", Scene);
        Start("LevelSelect");
        Run("click Next");
        Assert.Equal("Loading", Scene);
        Start("LevelSelect");
        Run("click Back", "wait 2.1");
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void MapUnlock_WithCoinsAfterConfirmOnlyWhenEnough()
    {
        Start("LevelSelect");
        User.money = 100;
        // With 100 coins the confirmed unlock is refused and nothing changes; with 1000 it costs
        // 500, unlocks Snow, keeps it chosen and hides its lock mark and coin button.
        Run("click Map#2", "click Unlock");
        Assert.Equal("Do you wanna unlock this MAP?", Popup);
        Run("click Yes");
        Assert.StartsWith("Not enough cash", Popup);
        Assert.Equal(100, User.money);
        Assert.False(Data<GDESceneDataData>("Snow").isunlcok);
        User.money = 1000;
        Run("click Unlock", "click Yes");
        Assert.Equal(500, User.money);
        Assert.True(Data<GDESceneDataData>("Snow").isunlcok);
        Assert.Equal("Snow", User.nowScene);
        Assert.False(One<MapViewInfo>().lockMark.activeSelf);
        Assert.False(Map("Snow").buyButton.activeSelf);
    }

    [Fact]
    public void MapUnlock_NoAdExplainedAndPurchaseUnlocksOnlyWhenPaid()
    {
        Start("LevelSelect");
        Run("click Map#2", "click WhyNoAd");
        Assert.StartsWith("No Ad Available", Popup);
        // UnlockUsd changes nothing until purchases are set to paid.
        Run("click UnlockUsd");
        Assert.False(Data<GDESceneDataData>("Snow").isunlcok);
        SDKManager.Instance().TestSetPurchasesPaid(true);
        Run("click UnlockUsd");
        Assert.True(Data<GDESceneDataData>("Snow").isunlcok);
        Assert.False(One<MapViewInfo>().lockMark.activeSelf);
    }

    [Fact]
    public void LevelChoice_ListsTheMapsLevelsAndPressOpensTaskPanel()
    {
        Start("LevelSelect");
        Run("wait 0.1");
        LevelIcon[] icons = Levels;
        // City has four icons: the fourth is locked with its number hidden and weather 3, and the
        // first shows Stars3 and starts chosen.
        Assert.Equal(4, icons.Length);
        Assert.True(icons[3].islock);
        Assert.False(icons[3].levelText.enabled);
        Assert.Equal("Stars3", icons[0].starImage.sprite.name);
        Assert.Equal(3, icons[3].wheather);
        Assert.True(icons[0].choosedImage.activeSelf);
        // Pressing level 2 chooses it, moves the highlight and opens the task panel with its task,
        // one star and the Cloudy weather sprite.
        Run("click Level#2", "wait 0.4");
        Assert.Equal(2, User.nowlevel);
        Assert.True(icons[1].choosedImage.activeSelf);
        Assert.False(icons[0].choosedImage.activeSelf);
        Assert.True(Shown("TaskPanel"));
        Assert.Equal("Use the wipers", One<TaskPlanel>().Task1Text.text);
        Assert.True(Find("Star1").activeSelf);
        Assert.False(Find("Star2").activeSelf);
        Assert.Equal("Cloudy", Get<Image>("weatherImage").sprite.name);
        Run("click Close", "wait 0.4");
        Assert.False(Shown("TaskPanel"));
        // A chosen level of 4 is back at 1 after switching to Snow and reopening LevelSelect.
        User.nowlevel = 4;
        Run("click Map#2");
        Start("LevelSelect");
        Run("wait 0.1");
        Assert.Equal(1, User.nowlevel);
        Assert.True(Levels[0].choosedImage.activeSelf);
        Run("click Play", "wait 1");
        Assert.Equal("Garage", Scene);
        Start("LevelSelect");
        Run("click LevelsBack", "wait 2.1");
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void Garage_BrowsesCarsFromTheSavedOneWithListsAndTabs()
    {
        Start("Garage");
        // The saved car Truck3 opens first; Right is hidden, and the car is locked, so its coin
        // and store prices show.
        User.nowcar = "Truck3";
        Start("Garage");
        Run("wait 0.4");
        Assert.True(Find("Truck3").activeSelf);
        Assert.False(Find("Truck1").activeSelf);
        Assert.False(Find("Right").activeSelf);
        Assert.True(Shown("CarLock"));
        Assert.Equal("5000", Get<Text>("carNeedMoney").text);
        Assert.Equal("$2.99", Get<Text>("CarNeedRealMoneyText").text);
        // Two Left presses reach Truck1, which is unlocked and first; its sliders are speed out of
        // 120, so 50/120 is about 0.417.
        Run("click Left", "click Left", "wait 0.4");
        Assert.True(Find("Truck1").activeSelf);
        Assert.False(Find("Left").activeSelf);
        Assert.False(Shown("CarLock"));
        Assert.Equal(50f / 120, Get<Slider>("speedLevel").value, 3);
        Assert.Equal(90f / 120, Get<Slider>("speedMaxLevel").value, 3);
        Assert.Equal(3, Find("paints").transform.childCount);
        // Red and Wheel2 are saved on Truck1, and the wheel tab swaps which banner is shown.
        Run("click Red", "click WheelButton", "click Wheel2", "wait 0.4");
        Assert.Equal("Red", Data<GDECarData>("Truck1").nowpaint);
        Assert.Equal("Wheel2", Data<GDECarData>("Truck1").nowwheel);
        Assert.True(Shown("WheelBanner"));
        Assert.False(Shown("PaintBanner"));
        Run("click Back", "wait 2.1");
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void GarageBuying_CarAndUpgradeWithCoinsAfterConfirm()
    {
        // From 2500 coins, buying Truck2 leaves 500 and the first upgrade leaves 200, raising the
        // speed slider to 68/120.
        Garage(2500);
        Run("click Right", "click Buy");
        Assert.Equal("Do you wanna buy this vehicle?", Popup);
        Run("click Yes", "wait 0.4");
        Assert.Equal(500, User.money);
        Assert.True(Data<GDECarData>("Truck2").isunlcok);
        Assert.False(Shown("CarLock"));
        Run("click Upgrade", "click Yes");
        Assert.Equal(200, User.money);
        Assert.Equal(1, Data<GDECarData>("Truck2").nowLevel);
        Assert.Equal(68f / 120, Get<Slider>("speedLevel").value, 3);
    }

    [Fact]
    public void GarageBuying_AdUpgradesAndPurchaseBuysOnlyWhenGranted()
    {
        Start("Garage");
        // FullUpgrade gives a level only once an ad is ready, and BuyReal unlocks Truck2 only once
        // purchases are paid.
        Run("click FullUpgrade");
        Assert.Equal(0, Data<GDECarData>("Truck1").nowLevel);
        SDKManager.Instance().TestSetAdReady(true);
        Run("click FullUpgrade");
        Assert.Equal(1, Data<GDECarData>("Truck1").nowLevel);
        Run("click Right", "click BuyReal");
        Assert.False(Data<GDECarData>("Truck2").isunlcok);
        SDKManager.Instance().TestSetPurchasesPaid(true);
        Run("click BuyReal");
        Assert.True(Data<GDECarData>("Truck2").isunlcok);
    }

    [Fact]
    public void StartLevel_UsesOnePPOrOpensThePopupWhoseRefillPlays()
    {
        Start("Garage");
        Data<GDECarData>("Truck2").isunlcok = true;
        Start("Garage");
        // Play spends one PP, leaving 9, stores the shown car as nowcar and opens ingame within a
        // second.
        Run("click Right", "click Play");
        Assert.Equal(9, User.gamePP);
        Assert.Equal("Truck2", User.nowcar);
        Run("wait 1");
        Assert.Equal("ingame", Scene);
        // With 0 PP, Play stays in Garage and opens the PP popup; a watched ad starts the level
        // through Loading and the gauge stays at 0.
        User.gamePP = 0;
        Start("Garage");
        Run("click Play");
        Assert.Equal("Garage", Scene);
        Assert.NotNull(One<PPAdderCanvas>());
        SDKManager.Instance().TestSetAdReady(true);
        Run("click WatchAd");
        Assert.Equal("Loading", Scene);
        Assert.Equal(0, User.gamePP);
    }

    [Fact]
    public void Stamina_GaugeShowsCellsAndRefillTimer()
    {
        Start("Garage");
        Run("wait 0.1");
        // With a full gauge no refill timer shows; at 3 PP three cells light and the timer and add
        // button appear, counting down from under two minutes.
        OilSlider oil = Get<OilSlider>("OilSlider");
        Assert.False(oil.timeBar.activeSelf);
        User.gamePP = 3;
        Start("Garage");
        Run("wait 0.1");
        oil = Get<OilSlider>("OilSlider");
        Assert.Equal(3, oil.cells.Count(c => c.enabled));
        Assert.True(oil.cells[2].enabled);
        Assert.True(oil.timeBar.activeSelf);
        Assert.True(oil.addButton.activeSelf);
        Assert.Matches(@"^01:5\d$", oil.needTimeText.text);
    }

    [Fact]
    public void PPPopup_ShowsTimeOrFullAndAddsOnePPOnlyForAWatchedAd()
    {
        Start("Garage");
        Run("click AddPP");
        // With a full gauge, the popup reads Full instead of a countdown.
        Assert.Equal("Full", One<PPAdderCanvas>().remainTime.text);
        Run("click Close");
        Assert.Null(One<PPAdderCanvas>());
        User.gamePP = 7;
        Start("Garage");
        Run("click AddPP");
        Assert.Matches(@"^01:5\d$", One<PPAdderCanvas>().remainTime.text);
        // With no ad and no paid purchase, WatchAd and BuyFull add nothing and leave full mode
        // off, and NoAd explains; a ready ad adds exactly one PP, 7 to 8, and closes the popup.
        Run("click WatchAd", "click BuyFull");
        Assert.Equal(7, User.gamePP);
        Assert.False(PPSystem.Instance().isFullPPMode);
        Run("click NoAd");
        Assert.StartsWith("No Ad Available", Popup);
        SDKManager.Instance().TestSetAdReady(true);
        Run("click WatchAd");
        Assert.Equal(8, User.gamePP);
        Assert.Null(One<PPAdderCanvas>());
    }

    [Fact]
    public void SpecialOffer_BuyingAddsCoinsAndStopsInterstitialsOnlyWhenPaid()
    {
        Garage(1000);
        // A past offer deadline makes the offer show; BuyOffer does nothing until purchases are
        // paid, then adds 5000 coins, 1000 to 6000, closes interstitials and hides the panel.
        PlayerPrefs.SetString("lastRemainTime", Clock(-1));
        Start("Garage");
        Run("wait 0.1", "click Offer", "wait 0.4", "click BuyOffer");
        Assert.True(Shown("Offer"));
        Assert.True(Shown("SpecialPanel"));
        Assert.Equal(1000, User.money);
        SDKManager.Instance().TestSetPurchasesPaid(true);
        Run("click BuyOffer", "wait 0.4");
        Assert.Equal(6000, User.money);
        Assert.True(SDKManager.Instance().InterstitialsClosed);
        Assert.False(Shown("SpecialPanel"));
    }

    [Fact]
    public void DailyBonus_TodaysItemCreditsOnceKeptOnEarlyExitAndTakenDaysShowTaken()
    {
        Start("Garage");
        // Play ends the first Garage start early; the next start still shows Day1 as TODAY and
        // credits it once, 1000 to 1100, and a further start that day hides the daily panel.
        Run("wait 0.2", "click Play");
        Start("Garage");
        Run("wait 1.2");
        Assert.Equal("TODAY", Get<DayItem>("Day1").day.text);
        Assert.Equal(1100, User.money);
        Start("Garage");
        Assert.False(Find("daily").activeSelf);
        // Backdating the saved day by one pays Day2's 200 (1300 total), clears Day1's amount and
        // enables Day3's image.
        PlayerPrefs.SetString("DailyBonusDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Start("Garage");
        Run("wait 1.2");
        Assert.Equal(1300, User.money);
        Assert.Equal("", Get<DayItem>("Day1").money.text);
        Assert.Equal("+200", Get<DayItem>("Day2").money.text);
        Assert.True(Get<DayItem>("Day3").image.enabled);
    }

    [Fact]
    public void UnlockPopup_WatchAdNeedsAnAdAndBuyAndCloseWork()
    {
        Start("LevelSelect");
        // AddInfo opens the unlock popup over Map#2 with a price and callback names; without an
        // ad, WatchAd shows the noad sprite and explains, and within 0.1 s of an ad becoming ready
        // it shows havead.
        WatchAdToUnlockItem.AddInfo(Find("Map#2"), "Unlock?", "500", "OnBuy", "OnRewardAdCompleted");
        Run("click WatchAd");
        Assert.Equal("noad", Get<Image>("WatchAd").sprite.name);
        Assert.StartsWith("No Ad Available", Popup);
        SDKManager.Instance().TestSetAdReady(true);
        Run("wait 0.1");
        Assert.Equal("havead", Get<Image>("WatchAd").sprite.name);
        // A watched ad unlocks Snow and closes the popup.
        Run("click WatchAd");
        Assert.True(Data<GDESceneDataData>("Snow").isunlcok);
        Assert.Null(One<WatchAdToUnlockItem>());
        WatchAdToUnlockItem.AddInfo(Find("Map#1"), "Unlock?", "500", "OnBuy", "OnRewardAdCompleted");
        // Buy closes this popup and hands over to the map's own confirm popup; a popup opened with
        // no callbacks closes from its second Close button.
        Run("click Buy");
        Assert.Equal("Do you wanna unlock this MAP?", Popup);
        Assert.Null(One<WatchAdToUnlockItem>());
        WatchAdToUnlockItem.AddInfo(Find("Map#1"), "Unlock?");
        Run("click Close#2");
        Assert.Null(One<WatchAdToUnlockItem>());
    }

    [Fact]
    public void Loading_BarShowsProgressThenTheSceneOpens()
    {
        Start("LevelSelect");
        // 0.2 s after Play the load is partway, so both the percent label and the fill lie between
        // 1 and 99 percent.
        Run("click Play", "wait 0.2");
        LoadingBar bar = Get<LoadingBar>("LoadingBar");
        Assert.InRange(int.Parse(bar.text.text.TrimEnd('%')), 1, 99);
        Assert.InRange(bar.bar.fillAmount, 0.01f, 0.99f);
        Run("wait 1");
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void Music_PlaylistStartsAndAmbienceStopsWithItsObject()
    {
        // InGame is started first so the test shows Cover replacing it with its own playlist; the
        // ocean loop plays on Cover and stops once Help replaces the scene.
        MasterAudio.StartPlaylist("InGame");
        Start("Cover");
        Run("wait 0.2");
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        Assert.Contains("Water_OceanLoop", MasterAudio.PlayingSounds);
        Run("click Help", "wait 2.1");
        Assert.DoesNotContain("Water_OceanLoop", MasterAudio.PlayingSounds);
    }

    [Fact]
    public void MoreGames_ShowsThePlainObjectWithoutPromotion()
    {
        Start("Cover");
        Run("wait 0.1");
        // With no promotion, hasObject is hidden and the plain noObject is shown.
        Assert.False(Find("hasObject").activeSelf);
        Assert.True(Find("noObject").activeSelf);
    }

    [Fact]
    public void SkipLevel_ShownWithAnAdUnlocksAndLoadsTheNextLevel()
    {
        Start("ingame");
        // At level 1, NextLevelIsUnlock is hidden; at level 3 it shows, and the skip button stays
        // at scale zero until an ad is ready.
        Assert.False(Find("NextLevelIsUnlock").activeSelf);
        User.nowlevel = 3;
        Start("ingame");
        Assert.True(Find("NextLevelIsUnlock").activeSelf);
        Assert.Equal(Vector3.zero, Find("SkipLevelButton").transform.localScale);
        SDKManager.Instance().TestSetAdReady(true);
        Run("wait 0.1");
        Assert.Equal(Vector3.one, Find("SkipLevelButton").transform.localScale);
        // Skipping unlocks CityL4, moves the chosen level to 4 and reloads ingame.
        Run("click SkipLevelButton");
        Assert.True(Data<GDELevelDataData>("CityL4").isunlcok);
        Assert.Equal(4, User.nowlevel);
        Run("wait 1");
        Assert.Equal("ingame", Scene);
    }
}
