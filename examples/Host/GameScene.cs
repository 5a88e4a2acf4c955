// Part of the example host, which plays the engine's part: the "ingame" scene file and the
// MobileCarControl prefab, built in code as the engine would build them from their files. Only
// objects, field values and button wiring; the game's behaviour is all in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using CnControls;
using RCC_Scripts;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Names layer 8, registers the control-panel prefab and the five road tiles under "Road/",
    /// then the "ingame" builder. Road() loads tiles by these same names.
    /// </summary>
    public static void Register()
    {
        EngineHost.SetLayerName(8, "NpcCar");
        EngineHost.RegisterPrefab("MobileCarControl", ControlPanel);
        foreach (string tile in new[] { "Straight", "Turn", "Cross", "StartMap", "EndMap" })
        {
            // The copy gives each registered lambda its own tile name.
            string name = tile;
            EngineHost.RegisterPrefab("Road/" + name, () => Tile(name));
        }
        EngineHost.RegisterScene("ingame", InGame);
    }

    /// <summary>Adds T to go, lets set give it the scene's values, then fills the rest.</summary>
    static T Put<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        // Fill runs after set, so the fields set assigned are no longer null and keep their
        // values. Only the references set left empty get new children.
        return Build.Fill(c);
    }

    static T Put<T>(string name, Transform parent = null, Action<T> set = null) where T : Component
    {
        // Works like the other overload, on a new object named name under parent. A null parent
        // makes a root object.
        return Put(Build.Make(name, parent), set);
    }

    static TwoStateButton Two(string name, Transform parent, params string[] states)
    {
        // Icons are named after the button plus each state, in order. For example, "engineButton"
        // with "Off", "On" gives icons[0] "engineButtonOff" and icons[1] "engineButtonOn".
        return Put<TwoStateButton>(Build.Button(name, parent, null).gameObject,
            b => { b.buttonName = name; b.icons = Build.Sprites(states.Select(s => name + s).ToArray()); });
    }

    static Transform Place(string name, Transform parent, Vector3 at)
    {
        Transform t = Build.Make(name, parent).transform;
        t.localPosition = at;
        return t;
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns go so the call can wrap an expression.
        go.SetActive(false);
        return go;
    }

    // Road tiles: exits in tile terms, entered heading +y (straight (0,1), left (-1,0), right (1,0)).
    static GameObject Tile(string name)
    {
        // Straight, Turn and Cross each set exactly one difficulty flag. StartMap and EndMap set
        // none.
        Map map = Put<Map>(name);
        map.easy = name == "Straight";
        map.medium = name == "Turn";
        map.hard = name == "Cross";
        // Only Turn and Cross get an exits list here. The other tiles keep whatever Map itself
        // holds.
        if (name == "Turn") map.exits = new List<Vector2> { new Vector2(-1, 0), new Vector2(1, 0) };
        if (name == "Cross") map.exits = new List<Vector2> { new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0) };
        return map.gameObject;
    }

    static GameObject ControlPanel()
    {
        GameObject root = Build.Make("MobileCarControl");
        Transform t = root.transform;
        // TruckUi is added without Fill, so only the fields assigned below are set on it.
        TruckUi ui = root.AddComponent<TruckUi>();
        ui.leftFlashButton = Two("leftFlashButton", t, "Normal", "Select");
        ui.rightFlashButton = Two("rightFlashButton", t, "Normal", "Select");
        ui.twoFlashButton = Two("twoFlashButton", t, "Normal", "Select");
        ui.wiperButton = Two("wiperButton", t, "Normal", "Select");
        // carLightButton has three states, so its icons array holds three sprites where the others
        // hold two.
        ui.carLightButton = Two("carLightButton", t, "Off", "Low", "High");
        ui.engineButton = Two("engineButton", t, "Off", "On");
        ui.audioButton = Two("audioButton", t, "Off", "On");
        ui.trumpetButton = Build.Button("trumpetButton", t, null);
        ui.resetCarButton = Build.Button("resetCarButton", t, null);
        // The Text is made and filled through Put, its object is hidden, and the same Text is then
        // fetched back from that object.
        ui.audioMusicText = Hidden(Put<Text>("audioMusicText", t).gameObject).GetComponent<Text>();
        ui.biao = Build.Make("biao", t);
        // The three gauge arrows all sit at the origin of biao, their shared parent.
        ui.speedArrow = Place("speedArrow", ui.biao.transform, Vector3.zero);
        ui.rpmArrow = Place("rpmArrow", ui.biao.transform, Vector3.zero);
        ui.waterArrow = Place("waterArrow", ui.biao.transform, Vector3.zero);
        ui.speedText = Put<Text>("speedText", ui.biao.transform);
        ui.dirText = Put<Text>("dirText", ui.biao.transform);
        ui.carRunDir = Put<DpadAxis>("carRunDir", t);
        // The three control schemes, in the order CarControlUI.nowId counts them.
        root.AddComponent<CarControlUI>().contrls = new[] { "ArrowCtrl", "WheelCtrl", "GravityCtrl" }
            .Select(n => Build.Make(n, t)).ToArray();
        return root;
    }

    static void InGame()
    {
        // The truck, camera and road are built first because the rule's set lambda stores
        // references to them. Fill then creates the rule's remaining null references, which is why
        // infoText and ingameMission can be used straight after.
        GameObject truck = Truck();
        SmoothFollow follow = Camera(truck.transform);
        Weather();
        RoadMapCreator road = Road();
        CarParkGameRule rule = Put<CarParkGameRule>("CarParkGameRule", null, r =>
        {
            r.truck = truck.transform;
            r.followCamera = follow;
            r.roadMap = road;
            r.startTime = 0; // the level clock takes the road's BestTime
            r.radioTracks = new List<string> { "Radio1", "Radio2", "Radio3" };
        });
        // infoText was created by Fill, so it exists here and starts hidden.
        Hidden(rule.infoText.gameObject);
        Transform mission = rule.ingameMission.transform;
        // The targets match the road layout in Road(). mainTarget1 sits on the end tile at
        // (260,0,260), mainTarget2 on the third tile at (130,0,260), and otherTarget1 on the
        // second tile at (0,0,260).
        rule.ingameMission.mainTarget.Add(Place("mainTarget1", mission, new Vector3(260, 0, 260)));
        rule.ingameMission.mainTarget.Add(Place("mainTarget2", mission, new Vector3(130, 0, 260)));
        rule.ingameMission.othertarget.Add(Place("otherTarget1", mission, new Vector3(0, 0, 260)));
        // Detectors looks up the current level through Main, so its output depends on the saved
        // level number.
        Detectors();
        Ui();
        Others(truck.transform);
    }

    static GameObject Truck()
    {
        GameObject truck = Build.Make("truck");
        // The "Player" tag goes on the truck, not on the walking Player object made in Others.
        truck.tag = "Player";
        Transform t = truck.transform;
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<RCCCarControllerV2>();
        Transform wheel = Build.Make("steeringWheel", t).transform;
        GameObject man = Build.Make("man", t);
        Animator animator = man.AddComponent<Animator>();
        // One SetIKPosition per hand is put on man, and both aim at the steering wheel with the
        // same Animator.
        foreach (AvatarIKGoal hand in new[] { AvatarIKGoal.LeftHand, AvatarIKGoal.RightHand })
        {
            // The lambda runs inside Put during its own pass, so each component gets that pass's
            // hand.
            Put<SetIKPosition>(man, ik => { ik.target = wheel; ik.animator = animator; ik.type = hand; });
        }
        CarInsideRadio radio = Build.Make("radioui", t).AddComponent<CarInsideRadio>();
        // Makes four bars, bar1 to bar4, with index 0 holding bar1.
        radio.bars = Enumerable.Range(1, 4).Select(i => (RectTransform)Build.Make("bar" + i, radio.transform).transform).ToArray();
        // nearLight and farLight are not set here, so Fill creates them, and they can then be
        // hidden.
        CarMachineCtrl car = Put<CarMachineCtrl>(truck, c => { c.steeringWheel = wheel; c.man = man; c.radioui = radio; });
        Hidden(car.nearLight);
        Hidden(car.farLight);
        GameObject trailer = Build.Make("Trailer", t);
        trailer.AddComponent<Rigidbody>();
        Put<Trailer>(trailer, tr =>
        {
            // The trailer's four lights are set explicitly, so Fill leaves them alone and only
            // makes the references still left null.
            tr.pos = new Vector3(0, 0, -9);
            tr.center = Place("center", trailer.transform, new Vector3(0, 1, -1));
            tr.leftBackLight = Build.Make("LeftLight", trailer.transform);
            tr.rightBackLight = Build.Make("RightLight", trailer.transform);
            tr.backRunLight = Build.Make("BackLight", trailer.transform);
            tr.breakLight = Build.Make("BreakLight", trailer.transform);
        });
        // PartyBus is given the trailer object as its connected body.
        Put<PartyBus>(truck, p => p.nowConnetBody = trailer);
        // Wheels: the collider and the mesh that follows it, the hub that follows the mesh's turn.
        WheelCollider collider = Build.Make("wheel", t).AddComponent<WheelCollider>();
        WheelFollow mesh = Put<WheelFollow>("WheelFollow", t, w => w.wheel = collider);
        Put<RotateFollow>("RotateFollow", t, r => r.target = mesh.transform);
        Put<TLJHear>("TLJHear", t);
        Put<SetParent>("SetParent", t);
        return truck;
    }

    static SmoothFollow Camera(Transform truck)
    {
        GameObject cam = Build.Make("followCamera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The view names are the strings used elsewhere in this file: useCameraList below and the
        // camera buttons in Ui refer to views by these names. CarBack has no button.
        SmoothFollow follow = Put<SmoothFollow>(cam, f =>
        {
            f.target = truck;
            f.followDatas = new List<SmoothFollowData>
            {
                new SmoothFollowData { name = "Follow", distance = 10, height = 4 },
                new SmoothFollowData { name = "Top", distance = 3, height = 25 },
                new SmoothFollowData { name = "First", distance = -0.5f, height = 2.2f, lookAt = new Vector3(0, 2, 10), damping = 0 },
                new SmoothFollowData { name = "CarBack", distance = -10, height = 4, lookAt = new Vector3(0, 1, -10) },
            };
        });
        SmoothFollowCarBack back = cam.AddComponent<SmoothFollowCarBack>();
        back.smoothFollowCamera = follow;
        // Only the Follow and Top views are listed for SmoothFollowCarBack.
        back.useCameraList = new[] { "Follow", "Top" };
        return follow;
    }

    static void Weather()
    {
        // One sky Material serves as the skybox and is handed to both SceneChanger and
        // WeatherCtrl, so all three share the same instance.
        Material sky = new Material("sky"), water = new Material("water");
        RenderSettings.skybox = sky;
        // c is shorthand for an opaque Color built from red, green and blue.
        Func<float, float, float, Color> c = (r, g, b) => new Color(r, g, b);
        SceneChanger changer = Put<SceneChanger>("SceneChanger", null, s =>
        {
            s.sky = sky;
            s.water = water;
            // Four weather entries. Only the third sets rain, and lightValue drops in order: 1.2,
            // 0.8, 0.5, 0.2.
            s.weatherList = new[]
            {
                new WeatherData { skyBoxColor = c(0.5f, 0.7f, 1), skyColor = c(0.8f, 0.8f, 0.8f), waterColor = c(0.2f, 0.5f, 0.8f), lightColor = c(1, 0.95f, 0.8f), lightValue = 1.2f },
                new WeatherData { skyBoxColor = c(0.6f, 0.6f, 0.65f), skyColor = c(0.6f, 0.6f, 0.6f), waterColor = c(0.3f, 0.4f, 0.5f), lightColor = c(0.9f, 0.9f, 0.9f), lightValue = 0.8f },
                new WeatherData { skyBoxColor = c(0.35f, 0.35f, 0.4f), skyColor = c(0.4f, 0.4f, 0.45f), waterColor = c(0.2f, 0.25f, 0.3f), lightColor = c(0.7f, 0.7f, 0.8f), lightValue = 0.5f, rain = true },
                new WeatherData { skyBoxColor = c(0.1f, 0.1f, 0.2f), skyColor = c(0.15f, 0.15f, 0.25f), waterColor = c(0.05f, 0.05f, 0.1f), lightColor = c(0.4f, 0.4f, 0.6f), lightValue = 0.2f },
            };
        });
        // rain, snow1 and snow2 are not set by the lambdas, so Fill creates them. Each starts
        // inactive.
        Hidden(changer.rain);
        WeatherCtrl weather = Put<WeatherCtrl>("WeatherCtrl", null, w => w.sky = sky);
        Hidden(weather.snow1);
        Hidden(weather.snow2);
        Put<Snow>("Snow");
    }

    static RoadMapCreator Road()
    {
        // Tiles are loaded by the "Road/" names registered in Register.
        Func<string, GameObject> tile = n => Resources.Load<GameObject>("Road/" + n);
        RoadMapCreator road = Build.Make("roadMap").AddComponent<RoadMapCreator>();
        // The order of maps is Straight, Turn, Cross.
        road.maps = new[] { "Straight", "Turn", "Cross" }.Select(tile).ToArray();
        road.startMap = tile("StartMap");
        road.endMap = tile("EndMap");
        road.easyCount = 3;
        road.mediumCount = 2;
        road.hardCount = 1;
        // The saved layout: straight on, turn right, straight on, then the end tile.
        road.mapsName = new List<string> { "Straight", "Turn", "Straight" };
        // The tiles step 130 units, first along z and then along x. The third tile turns 90
        // degrees and the end tile 270 degrees.
        road.mapsPosition = new List<Vector3> { new Vector3(0, 0, 130), new Vector3(0, 0, 260), new Vector3(130, 0, 260) };
        road.mapsAnlge = new List<Vector3> { Vector3.zero, Vector3.zero, new Vector3(0, 90, 0) };
        road.endMapPosition = new Vector3(260, 0, 260);
        road.endMapAngle = new Vector3(0, 270, 0);
        // Three tiles times 13 gives a BestTime of 39.
        road.BestTime = road.mapsName.Count * 13;
        return road;
    }

    // Each level's three detectors, missions 1 to 3, as its scene content holds them.
    static void Detectors()
    {
        GameDataEditor.GDELevelDataData level = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
        // A null level gives "", which matches no case, so no detectors are made.
        switch (level == null ? "" : level.Key)
        {
            // Every case assigns mission ids 1, 2 and 3 exactly once. Flash takes the left keep
            // time before the right one.
            case "CityL1": Flash(1, 1, -1); D<DoubleFlashDetect>(d => d.missionId = 2); Timed(3); break;
            case "CityL2": D<swperDetect>(d => { d.missionId = 1; d.keepTime = 3; }); Slow(2); NoParkFail(3); break;
            case "CityL3": FirstView(1); TopSpeed(2); D<CtrlDetect>(d => d.missionId = 3); break;
            case "CityL4": Flash(1, -1, 1); Timed(2); NoParkFail(3); break;
            case "SnowL1": D<DoubleFlashDetect>(d => d.missionId = 1); D<swperDetect>(d => { d.missionId = 2; d.keepTime = 3; }); Slow(3); break;
            case "SnowL2": Flash(1, 1, -1); FirstView(2); Timed(3); break;
            case "SnowL3": TopSpeed(1); D<CtrlDetect>(d => { d.missionId = 2; d.arrowCtrl = true; d.wheelCtrl = false; }); NoParkFail(3); break;
        }
    }

    /// <summary>
    /// Each detector is a root object named after its type. No case uses the same type twice, so
    /// names stay unique within a level.
    /// </summary>
    static void D<T>(Action<T> set) where T : Component { Put(typeof(T).Name, null, set); }
    static void Flash(int id, float left, float right) { D<FlashLightDetect>(d => { d.missionId = id; d.leftKeepTime = left; d.rightKeepTime = right; }); }
    /// <summary>
    /// Every timed mission uses a maxTime of 30.
    /// </summary>
    static void Timed(int id) { D<InGameTimeDetect>(d => { d.missionId = id; d.maxTime = 30; }); }
    /// <summary>
    /// Every low-speed mission uses lowSpeed 5 and keepTime 10.
    /// </summary>
    static void Slow(int id) { D<LowSpeedDetect>(d => { d.missionId = id; d.lowSpeed = 5; d.keepTime = 10; }); }
    static void NoParkFail(int id) { D<ParkFaildetect>(d => d.missionId = id); }
    static void FirstView(int id) { D<FirstCameraDetect>(d => { d.missionId = id; d.keepTime = 3; }); }
    static void TopSpeed(int id) { D<KeepMaxSpeedDetect>(d => { d.missionId = id; d.keepTime = 3; }); }

    static void Ui()
    {
        Transform canvas = Build.Make("Canvas").transform;
        for (int i = 1; i <= 3; i++)
        {
            // The lambda runs after Make has named the object, so panelName gets BestStar1 to
            // BestStar3.
            UITween star = Put<UITween>("BestStar" + i, canvas, s => s.panelName = s.name);
            star.gameObject.AddComponent<Image>();
            // The stars start at zero scale, as hidden panels do in the menus.
            star.transform.localScale = Vector3.zero;
        }
        // Camera buttons: SmoothFollow hooks each CarCameraButton's press itself.
        foreach (string view in new[] { "Follow", "Top", "First" })
        {
            Put<CarCameraButton>(Build.Button(view + "CameraButton", canvas, null).gameObject, b => b.cameraName = view);
        }
        GameObject skip = Build.Make("SkipLevelButton", canvas);
        skip.AddComponent<Image>();
        // The Button's listener is the OnClick of a SkipLevelButton added to the same object.
        skip.AddComponent<Button>().onClick.AddListener(skip.AddComponent<SkipLevelButton>().OnClick);
        Build.Make("NextLevelIsUnlock", skip.transform).AddComponent<NextLevelIsUnlock>();
        // tipPanel is created by Fill and then hidden.
        Hidden(Put<TipNode>("(Level1Tip3)", canvas).tipPanel);
        Build.Make("FWindow", canvas);
    }

    static void Others(Transform truck)
    {
        // The walking Player starts at (10,0,0) as a root object, separate from the truck.
        GameObject player = Place("Player", null, new Vector3(10, 0, 0)).gameObject;
        player.AddComponent<CharacterController>();
        Animator animator = player.AddComponent<Animator>();
        Put<Player>(player, p => p.animator = animator);
        GameObject shadows = Build.Make("SetDontCastShadow", truck);
        // mesh1 and mesh2 stay active and mesh3 is made inactive, because i < 3 is false only for
        // 3. All three exist before SetDontCastShadow is added.
        for (int i = 1; i <= 3; i++) Build.Make("mesh" + i, shadows.transform).AddComponent<MeshRenderer>().gameObject.SetActive(i < 3);
        shadows.AddComponent<SetDontCastShadow>();
        Trigger<OutSideTriger>();
        Trigger<triggrttrrtrt>();
        Put<TestButton>("TestButton");
        Put<ShowCarCameraInfo>("ShowCarCameraInfo");
        Put<SceneSoundPlay>("SceneSoundPlay");
        Put<BGMStayCtrl>("BGMStayCtrl", null, b => b.MusicName = "InGame");
    }

    static void Trigger<T>() where T : Component
    {
        // The zone is a root object named after T, with a trigger Collider added before T.
        GameObject zone = Build.Make(typeof(T).Name);
        zone.AddComponent<Collider>().isTrigger = true;
        zone.AddComponent<T>();
    }
}
