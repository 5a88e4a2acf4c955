/*
 * Checks menu rules that span scenes and restarts: reopening settings, saved game data, PP
 * catch-up and full mode, special-offer timing, failed coin purchases and locked levels. Each test
 * opens scenes with Start, drives them with scripted clicks and waits through Run, and fakes
 * elapsed time by writing Clock deadlines into PlayerPrefs before the next Start. Restarting a
 * scene is how a test checks that a value was saved and not only held in memory.
 */
using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuRules : MenuTest
{
    [Fact]
    public void Cover_SettingsOpensWithOnePressAfterClose()
    {
        Start("Cover");
        // The 0.4 s waits let the panel finish scaling before Shown compares its scale with one.
        Run("click Settings", "wait 0.4");
        Assert.True(Shown("Setting"));
        Run("click Close", "wait 0.4");
        Assert.False(Shown("Setting"));
        Run("click Settings", "wait 0.4");
        Assert.True(Shown("Setting"));
    }

    [Fact]
    public void Data_ChangedValuesSurviveANewLookupAndARestart()
    {
        Start("Cover");
        User.money = 4321;
        Data<GDELevelDataData>("SnowL2").isunlcok = true;
        Data<GDECarData>("Truck3").nowLevel = 2;
        // The first pass reads fresh Data lookups and the second reads them after Start reloads
        // Cover, so each value must have been saved.
        for (int run = 0; run < 2; run++)
        {
            Assert.Equal(4321, User.money);
            Assert.True(Data<GDELevelDataData>("SnowL2").isunlcok);
            Assert.Equal(2, Data<GDECarData>("Truck3").nowLevel);
            Start("Cover");
        }
    }

    [Fact]
    public void Stamina_CatchesUpTimeAwayCappedAtTheMaximum()
    {
        Start("Garage");
        User.gamePP = 2;
        // A refill deadline 250 seconds in the past with 2 PP must raise the gauge to 5 and leave
        // a timer beginning with 01:59.
        PlayerPrefs.SetString("PPSystem_lastRemainTime_AddPP", Clock(-250));
        Start("Garage");
        Run("wait 0.1");
        Assert.Equal(5, User.gamePP);
        Assert.StartsWith("01:59", Get<Text>("needTimeText").text);
        // 3000 seconds back fills the gauge, which stops at 10.
        PlayerPrefs.SetString("PPSystem_lastRemainTime_AddPP", Clock(-3000));
        Start("Garage");
        Run("wait 0.1");
        Assert.Equal(10, User.gamePP);
        User.gamePP = 2;
        // A deadline at 23:00 on 31 December of the previous year crosses a year change, and the
        // catch-up must still stop at 10.
        DateTime lastNewYearsEve = new DateTime(DateTime.Now.Year - 1, 12, 31, 23, 0, 0);
        PlayerPrefs.SetString("PPSystem_lastRemainTime_AddPP", Clock((lastNewYearsEve - DateTime.Now).TotalSeconds));
        Start("Garage");
        Run("wait 0.1");
        Assert.Equal(10, User.gamePP);
    }

    [Fact]
    public void FullMode_BoughtWithNoPPPlaysKeepsThePoolUpAcrossRestartsUntilItEnds()
    {
        Start("Garage");
        User.gamePP = 0;
        Start("Garage");
        Run("click Play");
        // With purchases set to paid, BuyFull goes straight to Loading and leaves 9 PP.
        SDKManager.Instance().TestSetPurchasesPaid(true);
        Run("click BuyFull");
        Assert.Equal("Loading", Scene);
        Assert.Equal(9, User.gamePP);
        // In full mode, dropping to 2 PP hides AddPP after a restart, shows an h:mm:ss timer
        // starting at 00:59, and Play brings the gauge back to 10.
        User.gamePP = 2;
        Start("Garage");
        Run("wait 0.1");
        Assert.False(Find("AddPP").activeSelf);
        Assert.Matches(@"^00:59:\d\d$", Get<Text>("needTimeText").text);
        Run("click Play");
        Assert.Equal(10, User.gamePP);
        // A full-mode deadline one second past ends the mode on the next Start: AddPP returns and
        // the saved IsFullMode flag is 0.
        PlayerPrefs.SetString("PPSystem_lastRemainTime_FullPP", Clock(-1));
        Start("Garage");
        Run("wait 0.1");
        Assert.True(Find("AddPP").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PPSystem_IsFullMode"));
    }

    [Fact]
    public void SpecialOffer_HiddenForTheWaitShownForTheShowTimeKeptAcrossRestarts()
    {
        Start("Garage");
        Run("wait 0.1");
        Assert.False(Shown("Offer"));
        Assert.StartsWith("59:", Get<Text>("remainShowTime").text);
        // Once the wait deadline has passed, the offer shows with its countdown starting at 29:,
        // and a later restart keeps it shown.
        PlayerPrefs.SetString("lastRemainTime", Clock(-1));
        Start("Garage");
        Run("wait 0.1");
        Assert.True(Shown("Offer"));
        Assert.StartsWith("29:", Get<Text>("remainTime").text);
        Start("Garage");
        Run("wait 0.1");
        Assert.True(Shown("Offer"));
        // An expired show deadline hides the offer within 0.1 s without a restart and restarts the
        // wait at 01:29:.
        PlayerPrefs.SetString("futureTime_30min", Clock(-1));
        Run("wait 0.1");
        Assert.False(Shown("Offer"));
        Assert.StartsWith("01:29:", Get<Text>("remainShowTime").text);
        Start("Garage");
        Run("wait 0.1");
        Assert.False(Shown("Offer"));
    }

    [Fact]
    public void Purchase_WithoutEnoughCoinsTakesNoneAndOffersTheShop()
    {
        // With 250 coins, neither the Truck1 upgrade nor the Truck2 purchase goes through, and the
        // coins stay at 250.
        Garage(250);
        Run("click Upgrade", "click Yes");
        Assert.StartsWith("Not enough cash", Popup);
        Assert.Equal(0, Data<GDECarData>("Truck1").nowLevel);
        Run("click Right", "click Buy", "click Yes");
        Assert.StartsWith("Not enough cash", Popup);
        Assert.False(Data<GDECarData>("Truck2").isunlcok);
        Assert.Equal(250, User.money);
        // Yes on the Not enough cash popup leads to Shop.
        Run("click Yes", "wait 2.1");
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void LevelChoice_LockedLevelIgnoresPresses()
    {
        Start("LevelSelect");
        // Level#4 is locked, so pressing it keeps level 1 chosen and opens no task panel.
        Run("wait 0.1", "click Level#4", "wait 0.4");
        Assert.Equal(1, User.nowlevel);
        Assert.True(Levels[0].choosedImage.activeSelf);
        Assert.False(Levels[3].choosedImage.activeSelf);
        Assert.False(Shown("TaskPanel"));
    }
}
