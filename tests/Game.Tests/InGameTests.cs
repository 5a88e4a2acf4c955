/*
 * Checks the in-game scene by driving it through the host's text commands and then reading scene
 * objects, the mission component and the sound stub's state. Each test opens the scene with Start
 * on its own fresh preferences file. It then passes Run a sequence of waits, clicks, axis values,
 * field settings, GUI presses, triggers and collisions, and looks objects up by name through Find
 * and Get. Tests that need saved state write it, either to PlayerPrefs or to the user or level
 * data, and then call Start again so the reopened scene reads it. The host, MasterAudio and
 * SDKManager keep static state, so the assembly runs its tests one at a time.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using RCC_Scripts;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The in-game jobs (18 to 26) played through the host's "ingame" scene, then the rules they rest on.
/// </summary>
public class InGameTests : HostTest
{
    /// <summary>
    /// These properties do not cache anything: each read calls Get, which goes through Host.Find
    /// again by object name.
    /// </summary>
    InGameMission Mission { get { return Get<InGameMission>("ingameMission"); } }
    CarMachineCtrl Car { get { return Get<CarMachineCtrl>("truck"); } }
    SmoothFollow Camera { get { return Get<SmoothFollow>("followCamera"); } }
    Text Info { get { return Get<Text>("infoText"); } }
    /// <summary>
    /// Reads the sprite name on a button's Image, which is how a button's look is checked, for
    /// example leftFlashButtonSelect against rightFlashButtonNormal.
    /// </summary>
    string Icon(string button) { return Get<Image>(button).sprite.name; }
    bool[] Stars(InGameMission m) { return new[] { m.star1, m.star2, m.star3 }; }
    /// <summary>
    /// Uses activeSelf, which is the object's own flag only, so an object under an inactive parent
    /// still reads true here.
    /// </summary>
    bool[] Active(params string[] names) { return names.Select(n => Find(n).activeSelf).ToArray(); }

    /// <summary>Opens the in-game scene on level n of the City map (the first start opens this test's preferences).</summary>
    void Level(int n)
    {
        Start("ingame");
        // Sets the level on the user data loaded by the first opening; the scene only uses it once
        // the second Start reopens it.
        User.nowlevel = n;
        Start("ingame");
    }

    [Fact]
    public void Job18_CockpitSwitchesBlinkCycleSwingAndPlay()
    {
        Start("ingame");
        CarMachineCtrl car = Car;
        // The first short wait lets the scene start before the click. The next one places the
        // check inside the lit phase of the blink, which is over 0.5 s later.
        Run("wait 0.1", "click leftFlashButton", "wait 0.1");
        Assert.Equal(new[] { true, true }, new[] { car.leftBackLight.activeSelf, Find("LeftLight").activeSelf });
        Assert.Equal(Color.green, car.leftFlashUiLight.color);
        Assert.Equal("leftFlashButtonSelect", Icon("leftFlashButton"));
        Assert.Equal(1, Get<AudioSource>("flashSound").volume);
        Run("wait 0.5");
        Assert.Equal(new[] { false, false }, new[] { car.leftBackLight.activeSelf, Find("LeftLight").activeSelf });
        // Each press moves the lights one step along near, far and off. The empty entry expects
        // both lights off after the third press.
        foreach (string lights in new[] { "nearLight", "farLight", "" })
        {
            Run("click carLightButton");
            Assert.Equal(new[] { lights == "nearLight", lights == "farLight" }, Active("nearLight", "farLight"));
        }
        // A 0.25 s wait catches the wiper mid-swing, between 20 and 84 degrees. A second press
        // stops it, and it is back at rest 0.6 s later.
        Run("click wiperButton", "wait 0.25");
        Assert.InRange(car.swperLeft.localEulerAngles.z, 20, 84);
        Run("click wiperButton", "wait 0.6");
        Assert.Equal(Vector3.zero, car.swperLeft.localEulerAngles);
        Run("click trumpetButton", "click audioButton");
        // Intersect yields items in the order of PlayingSounds, so this also requires the siren to
        // be started before Radio1. The stub's PlaySound appends each name at most once, which
        // keeps that order stable.
        Assert.Equal(new[] { "TruckSiren", "Radio1" }, MasterAudio.PlayingSounds.Intersect(new[] { "TruckSiren", "Radio1" }));
        Assert.Equal("RADIO1", Get<Text>("audioMusicText").text);
        // After four presses in all, the radio text is hidden and Radio3 is not among the playing
        // sounds.
        Run("click audioButton", "click audioButton", "click audioButton");
        Assert.False(Find("audioMusicText").activeSelf);
        Assert.DoesNotContain("Radio3", MasterAudio.PlayingSounds);
    }

    [Fact]
    public void Job18_CockpitDrivingGaugesBrakeOnceAndReset()
    {
        Start("ingame");
        CarMachineCtrl car = Car;
        RCCCarControllerV2 rcc = Get<RCCCarControllerV2>("truck");
        // With the engine switched off, the stub car's throttle reads 0 even though Vertical is at
        // 1, so the speed text stays at 0KM/H.
        Run("wait 0.1", "click engineButton", "axis Vertical 1", "wait 0.5");
        Assert.Equal(new[] { "engineButtonOff", "0KM/H" }, new[] { Icon("engineButton"), Get<Text>("speedText").text });
        // With the stub car's default acceleration of 5 m/s per second, one second of full
        // throttle gives about 5 m/s, which is 18 km/h. The bound of 15 leaves room for frame
        // steps. Steering does not change the forward speed.
        Run("click engineButton", "axis Horizontal 1", "wait 1");
        Assert.True(rcc.speed > 15);
        // The displayed figure is the car's speed times 1.5, cut to an integer; for example a
        // speed of 18 shows as 27KM/H.
        Assert.Equal((int)(rcc.speed * 1.5f) + "KM/H", Get<Text>("speedText").text);
        Assert.NotEqual(0, Find("speedArrow").transform.localEulerAngles.z);
        Assert.NotEqual(0, car.steeringWheel.localEulerAngles.z);
        Run("axis Vertical 0", "axis Horizontal 0", "axis Jump 1", "wait 0.8");
        Assert.True(car.breakLight.activeSelf && Find("BreakLight").activeSelf);
        Assert.True(Get<AudioSource>("breakSound").isPlaying);
        // Jump is still held at 1 here, yet the brake sound has stopped, so the sound plays once
        // per braking and does not loop.
        Run("wait 1.5");
        Assert.False(Get<AudioSource>("breakSound").isPlaying);
        // A negative AxisMultiplier is what switches the direction text to R and turns on the
        // reversing light.
        Run("set carRunDir AxisMultiplier -1");
        Assert.Equal("R", Get<Text>("dirText").text);
        Assert.True(car.backRunLight.activeSelf);
        Run("axis Jump 0", "click resetCarButton");
        Assert.Equal(Vector3.zero, Find("truck").transform.position);
    }

    [Fact]
    public void Job19_SavedSchemeShownThenChangedAndTimed()
    {
        Start("ingame");
        // The control scheme is saved between the two openings, and index 1 is the second of
        // Arrow, Wheel and Gravity.
        PlayerPrefs.SetInt("CtrlType", 1);
        Start("ingame");
        Run("wait 0.1");
        Assert.Equal(new[] { false, true, false }, Active("ArrowCtrl", "WheelCtrl", "GravityCtrl"));
        Run("click MobileCarControl ChangeTo3", "wait 1");
        Assert.Equal(new[] { false, false, true }, Active("ArrowCtrl", "WheelCtrl", "GravityCtrl"));
        // Gravity was active for the final 1 s wait and Wheel for the 0.1 s wait before the
        // change, which is where these ranges come from.
        Assert.InRange(Mission.gravityCtrlKeepTime, 0.95f, 1.1f);
        Assert.InRange(Mission.wheelCtrlKeepTime, 0.1f, 0.2f);
    }

    [Fact]
    public void Job20_MissionsStarsMessagesAndTipOnce()
    {
        Start("ingame");
        Run("wait 0.5");
        InGameMission m = Mission;
        Assert.Equal(new[] { "Use the left indicator", "Turn on the hazard lights", "Park within the time" }, m.missionInfos);
        // The third star starts out held and is only lost when time runs out; the first two start
        // unearned.
        Assert.Equal(new[] { false, false, true }, Stars(m));
        Assert.Equal(Vector3.one, Find("BestStar3").transform.localScale);
        TipNode tip = Get<TipNode>("(Level1Tip3)");
        Run("click twoFlashButton", "wait 1.1");
        Assert.Equal(new[] { false, true, true }, Stars(m));
        Assert.Equal("TASK2 Turn on the hazard lights", Info.text);
        Assert.Equal(Color.green, Info.color);
        Assert.True(tip.tipPanel.activeSelf && tip.used);
        tip.tipPanel.SetActive(false);
        // The tip was marked used when it first showed, so it stays hidden after the test closes
        // it, even when another mission completes.
        Run("click leftFlashButton", "wait 1.1");
        Assert.True(m.star1);
        Assert.False(tip.tipPanel.activeSelf);
        // About 31.7 s have now passed since the scene opened (0.5 + 1.1 + 1.1 + 29). By then the
        // parking time has run out, so the third star is lost, the message turns red and BestStar3
        // shrinks to zero.
        Run("wait 29");
        Assert.Equal(new[] { true, true, false }, Stars(m));
        Assert.Equal("TASK3 Park within the time", Info.text);
        Assert.Equal(Color.red, Info.color);
        Assert.Equal(Vector3.zero, Find("BestStar3").transform.localScale);
        Assert.Equal("mainTarget2", m.GetNearestTarget(Find("truck").transform, false).name);
    }

    [Fact]
    public void Job21_SavedWeatherExposureEditorPresetsAndSnow()
    {
        Start("ingame");
        // Stores preset 2 on level 1's data before the reopening. The scene is then expected to
        // apply weatherList[2] to the skybox tint, ambient colour, water and light.
        Main.Sington().GetNowLevelData(1).weatherSave = 2;
        Start("ingame");
        Run("wait 0.2");
        SceneChanger scene = Get<SceneChanger>("SceneChanger");
        WeatherData rain = scene.weatherList[2];
        Assert.Equal(rain.skyBoxColor, RenderSettings.skybox.GetColor("_Tint"));
        Assert.Equal(rain.skyColor, RenderSettings.ambientSkyColor);
        Assert.Equal(rain.waterColor, scene.water.GetColor("_horizonColor"));
        Assert.Equal(rain.lightColor, scene.light.color);
        Assert.True(scene.rain.activeSelf);
        Assert.Equal(1.73f, RenderSettings.skybox.GetFloat("_Exposure"));
        Run("click SceneChanger GetWeather4", "click SceneChanger SetWeather1");
        Assert.Equal(new[] { 1.2f, 0 }, new[] { scene.light.intensity, scene.rain.activeSelf ? 1 : 0 });
        // SetWeather4 brings back the rain preset's lightValue because rain was the weather in
        // effect when GetWeather4 was clicked. SetBigSnow sets the exposure to 0.83.
        Run("click SceneChanger SetWeather4", "click WeatherCtrl SetBigSnow");
        Assert.Equal(new[] { rain.lightValue, 0.83f }, new[] { scene.light.intensity, RenderSettings.skybox.GetFloat("_Exposure") });
        Assert.True(Find("snow2").activeSelf);
        // Only the last GUI choice stays active, and Close turns every snow effect off.
        Run("gui Blizzard", "gui FluffySnow");
        Assert.Equal(new[] { false, false, true }, Active("Blizzard", "FastSnow", "FluffySnow"));
        Run("gui Close");
        Assert.Equal(new[] { false, false, false }, Active("Blizzard", "FastSnow", "FluffySnow"));
    }

    [Fact]
    public void Job22_SavedRoadRebuiltWithStartAndEnd()
    {
        Start("ingame");
        RoadMapCreator road = Get<RoadMapCreator>("roadMap");
        Map[] tiles = road.GetComponentsInChildren<Map>();
        // Child order is the three saved road tiles first, followed by the start tile and the end
        // tile.
        Assert.Equal(new[] { "Straight", "Turn", "Straight", "StartMap", "EndMap" }, tiles.Select(t => t.name.Replace("(Clone)", "")));
        Assert.Equal(road.mapsPosition, tiles.Take(3).Select(t => t.transform.position));
        Assert.Equal(new Vector3(0, 90, 0), tiles[2].transform.eulerAngles);
        // 260 is two steps of 130, the tile spacing the road test also divides by.
        Assert.Equal(new Vector3(260, 0, 260), tiles[4].transform.position);
    }

    [Fact]
    public void Job23_ViewsByButtonRearWhileReversingDriverHidden()
    {
        Start("ingame");
        SmoothFollow follow = Camera;
        Run("wait 0.2", "click ShowCarCameraInfo ReadTargetCamera");
        Assert.Equal(new Vector3(0, 4, -10), Get<ShowCarCameraInfo>("ShowCarCameraInfo").targetPosition);
        Run("click TopCameraButton");
        Assert.Equal("Top", follow.nowFollowData.name);
        Run("click FirstCameraButton", "wait 1");
        Assert.Equal(new[] { false, false }, Active("man", "biao"));
        Assert.Equal(new Vector3(0, 2.2f, 0.5f), follow.transform.position);
        Assert.InRange(Mission.firstCameraKeepTime, 0.95f, 1.1f);
        // Reversing from the follow view switches to CarBack and shows the driver again. Driving
        // forward for 3 s returns to Follow.
        Run("click FollowCameraButton", "axis Vertical -1", "wait 1");
        Assert.Equal(new[] { true, true }, Active("man", "biao"));
        Assert.Equal("CarBack", follow.nowFollowData.name);
        Run("axis Vertical 1", "wait 3");
        Assert.Equal("Follow", follow.nowFollowData.name);
    }

    [Fact]
    public void Job24_TrailerPlacedDetachedLampsFoundPoseSaved()
    {
        Start("ingame");
        Trailer trailer = Get<Trailer>("Trailer");
        // The trailer starts as a child of the truck. Once detached, its world position equals its
        // former local one because the truck sits at the origin.
        Assert.Equal(new Vector3(0, 0, -9), trailer.transform.localPosition);
        Assert.Equal("truck", trailer.transform.parent.name);
        Run("wait 0.6");
        Assert.Null(trailer.transform.parent);
        Assert.Equal(new Vector3(0, 0, -9), trailer.transform.position);
        // Brake and hazards are on while the lamp fields are cleared, and SearchLightObject must
        // fill them again with the LeftLight and BreakLight objects.
        Run("axis Jump 1", "click twoFlashButton", "wait 0.1");
        trailer.leftBackLight = trailer.breakLight = null;
        Run("click Trailer SearchLightObject");
        Assert.Equal(new[] { Find("LeftLight"), Find("BreakLight") }, new[] { trailer.leftBackLight, trailer.breakLight });
        trailer.transform.position = new Vector3(3, 0, -12);
        Run("click Trailer SaveData");
        Assert.Equal(new Vector3(3, 0, -12), trailer.pos);
    }

    [Fact]
    public void Job25_WalkerWheelsSteeringAndHandsFollowInput()
    {
        Start("ingame");
        Transform player = Find("Player").transform;
        Animator walker = Get<Animator>("Player");
        Run("wait 0.1", "axis Vertical 1", "axis Horizontal 1", "wait 1");
        Vector3 moved = player.position - new Vector3(10, 0, 0);
        // The walker starts at (10, 0, 0); only the horizontal distance covered in 1 s is bounded,
        // so the height is ignored.
        Assert.InRange(new Vector2(moved.x, moved.z).magnitude, 5, 7);
        Assert.InRange(player.eulerAngles.y, 95, 110);
        Assert.Equal("Walk", walker.triggers.Last());
        Assert.Equal(100, Get<WheelCollider>("wheel").motorTorque);
        // In xUnit, the third argument of this Assert.Equal overload is a count of decimal places,
        // so 10 must match after rounding to one place.
        Assert.Equal(10, Find("TLJHear").transform.localRotation.eulerAngles.y, 1);
        Transform mesh = Find("WheelFollow").transform;
        Assert.Equal(Find("wheel").transform.position, mesh.position);
        Assert.Equal(mesh.eulerAngles.x, Find("RotateFollow").transform.localEulerAngles.x, 2);
        Animator driver = Get<Animator>("man");
        Assert.Equal(1, driver.ikWeights[AvatarIKGoal.LeftHand]);
        Assert.Equal(Car.steeringWheel.position, driver.ikPositions[AvatarIKGoal.RightHand]);
        Run("axis Vertical 0", "axis Horizontal 0", "axis Jump 1", "wait 0.1");
        Assert.Equal("Stand", walker.triggers.Last());
        Assert.Equal(5000, Get<WheelCollider>("wheel").brakeTorque);
    }

    [Fact]
    public void Job26_NoShadowsLeavesPrefabOutSidePostedTriggerLogged()
    {
        Start("ingame");
        Assert.All(Find("SetDontCastShadow").GetComponentsInChildren<Renderer>(true), r => Assert.Equal(ShadowCastingMode.Off, r.shadowCastingMode));
        // Shadow checks include inactive renderers because of the true argument; SetParent is
        // expected to have left its parent.
        Assert.Null(Find("SetParent").transform.parent);
        OutSideEar ear = Find("Player").AddComponent<OutSideEar>();
        NotificationCenter.DefaultCenter.AddObserver(ear, "OutSide");
        // An Untagged object entering the trigger must not post the notification; a Player must
        // post it once.
        Run("trigger OutSideTriger Untagged", "trigger OutSideTriger Player");
        Assert.Equal(1, ear.heard);
        // Run returns only the output written by this call, so the check sees the log line from
        // this trigger alone.
        Assert.Contains("hhhhhh", Run("trigger triggrttrrtrt Player"));
    }

    /// <summary>
    /// Nothing calls OutSide directly, so heard can only rise through the OutSide notification that
    /// Job26 registers this observer for.
    /// </summary>
    class OutSideEar : MonoBehaviour
    {
        public int heard;
        void OutSide() { heard++; }
    }

    [Fact]
    public void Detectors_Level2_WipersCompleteSlowDrivingAndParkFailsFail()
    {
        Level(2);
        Run("wait 0.1");
        InGameMission m = Mission;
        Assert.Equal(new[] { false, true, true }, Stars(m));
        Run("click wiperButton", "axis Vertical 1", "wait 3.2");
        Assert.True(m.star1);
        Assert.Equal("TASK1 Use the wipers", Info.text);
        // Holding the brake with no throttle for 7 s earns the second star. After 4 more seconds
        // it is lost again.
        Run("axis Vertical 0", "axis Jump 1", "wait 7");
        Assert.True(m.star2);
        Run("wait 4");
        Assert.Equal(new[] { true, false, true }, Stars(m));
        Run("set ingameMission parkFailTimes 1");
        Assert.Equal(new[] { true, false, false }, Stars(m));
        Assert.Equal("TASK3 Do not fail a parking", Info.text);
    }

    [Fact]
    public void Detectors_Level3_FirstViewWheelSchemeAndTopSpeedComplete()
    {
        Level(3);
        InGameMission m = Mission;
        Run("wait 0.1", "click MobileCarControl ChangeTo2", "click FirstCameraButton", "axis Vertical 1", "wait 3.2");
        Assert.Equal(new[] { true, false, false }, Stars(m));
        Run("wait 2");
        Assert.Equal(new[] { true, false, true }, Stars(m));
        Run("wait 2.5");
        Assert.Equal(new[] { true, true, true }, Stars(m));
    }

    [Fact]
    public void Hits_CountedOnlyInNoHitZone_NpcByLayer_CameraShakes()
    {
        Start("ingame");
        InGameMission m = Mission;
        Run("wait 0.1", "collide truck 10 NpcCar");
        Assert.Equal(new[] { 0, 0 }, new[] { m.totalHitTimes, m.npcHitTimes });
        Assert.True(Camera.shakeTime > 0);
        // Outside the no-hit zone a hit only shakes the camera. Inside it, the layer 0 hit counts
        // in the total only, the first NpcCar hit counts in both, and the hit with value 3 instead
        // of 10 counts in neither, giving 2 and 1.
        Run("set ingameMission isInCanNotHitTrigger true", "collide truck 10 0", "collide truck 10 NpcCar", "collide truck 3 NpcCar");
        Assert.Equal(new[] { 2, 1 }, new[] { m.totalHitTimes, m.npcHitTimes });
    }

    [Fact]
    public void Indicator_SecondPressStops_OtherPressSwitches()
    {
        Start("ingame");
        CarMachineCtrl car = Car;
        Run("wait 0.1", "click leftFlashButton", "wait 0.1", "click rightFlashButton", "wait 0.1");
        Assert.Equal(new[] { false, true }, new[] { car.leftBackLight.activeSelf, car.rightBackLight.activeSelf });
        // A second press on the active indicator stops it. The right indicator's timer must not
        // advance after that, so it keeps the value read here.
        Run("click rightFlashButton");
        float lit = Mission.openRightFlashTime;
        Run("wait 1");
        Assert.False(car.rightBackLight.activeSelf);
        Assert.Equal(Color.white, car.rightFlashUiLight.color);
        Assert.Equal("rightFlashButtonNormal", Icon("rightFlashButton"));
        Assert.Equal(0, Get<AudioSource>("flashSound").volume);
        Assert.Equal(lit, Mission.openRightFlashTime);
    }

    [Fact]
    public void RearView_OnlyFromListedView()
    {
        Start("ingame");
        // Reversing from the first-person view keeps that view, but once the view is Top,
        // reversing changes it to CarBack.
        Run("wait 0.2", "click FirstCameraButton", "axis Vertical -1", "wait 1.5");
        Assert.Equal("First", Camera.nowFollowData.name);
        Run("click TopCameraButton", "wait 0.1");
        Assert.Equal("CarBack", Camera.nowFollowData.name);
    }

    [Fact]
    public void Road_CrearWorld_SpendsDifficultyCountsAndSetsBestTime()
    {
        Start("ingame");
        RoadMapCreator road = Get<RoadMapCreator>("roadMap");
        Random.InitState(1); // a road that turns before a straight tile, so a wrongly turned exit shows
        Run("click roadMap CrearWorld");
        // Six tiles are drawn for this seed. BestTime gives 13 per tile, so 78, and loadmap adds
        // the start and end tiles to make 8.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { "Straight", "Turn", "Cross" }.Select(n => road.mapsName.Count(s => s == n)));
        Assert.Equal(6 * 13, road.BestTime);
        Assert.Equal(new[] { 6, 6, 8 }, new[] { road.mapsPosition.Count, road.mapsAnlge.Count, road.loadmap.Count });
        Assert.Equal(road.endMapPosition, road.loadmap.Last().transform.position);
        // The chain has 8 points, start, six tiles and end, so loadmap[i] is the tile at chain[i],
        // and its neighbours are chain[i - 1] and chain[i + 1].
        Vector3[] chain = new[] { road.startMapPosition }.Concat(road.mapsPosition).Concat(new[] { road.endMapPosition }).ToArray();
        // Each tile is turned to face the way it is entered and left by one of its own exits.
        Assert.All(Enumerable.Range(1, 6), i =>
        {
            Transform tile = road.loadmap[i].transform;
            Assert.Equal((chain[i] - chain[i - 1]) / 130, tile.forward);
            // Turns the world step to the next tile into the tile's own frame. For example, a tile
            // facing +x (yaw 90) followed by a tile in +z gives local (-1, 0, 0), a left exit of
            // (-1, 0).
            Vector3 exit = Quaternion.Inverse(tile.rotation) * ((chain[i + 1] - chain[i]) / 130);
            Assert.Contains(new Vector2(exit.x, exit.z), road.loadmap[i].exits);
        });
    }

    [Fact]
    public void Issue8_Mission1CompletedOrFailedShowsTask1()
    {
        Start("ingame");
        Run("wait 0.1", "click leftFlashButton", "wait 1.1");
        Assert.Equal("TASK1 Use the left indicator", Info.text);
        // Failing mission 1 through the rule keeps the TASK1 message and only changes its colour
        // to red.
        Run("click CarParkGameRule FailInGameMission 1");
        Assert.Equal("TASK1 Use the left indicator", Info.text);
        Assert.Equal(Color.red, Info.color);
    }
}
