/*
 * Drives a truck's lights, wipers, gauges, sounds and on-screen buttons, and feeds driving
 * statistics to the current mission. Start spawns the mobile control prefab, wires its buttons to
 * the handlers here and caches the vehicle controller and rigidbody. Update then mirrors
 * controller state onto both the outer HUD (TruckUi) and the in-cab dashboard every frame, plays a
 * one-shot brake sound, and adds per-frame time and distance into
 * CarParkGameRule.single.ingameMission. Indicator blinking runs on a repeating Invoke started by
 * StartBackFreash, and Update also reads its backFlashType for audio and timing. An attached
 * trailer gets the rear-light states copied to it each frame.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using RCC_Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class CarMachineCtrl : MonoBehaviour
{
    [Header("外部设备:")]
    public GameObject leftBackLight;
    public GameObject rightBackLight;
    public GameObject backRunLight;
    public GameObject breakLight;
    public Transform swperRight;
    public Transform swperLeft;
    public GameObject nearLight;
    public GameObject farLight;
    public bool isRightSwper;
    [Header("内部设备:")]
    public Image leftFlashUiLight;
    public Image rightFlashUiLight;
    public Image nearUiLight;
    public Image farUiLight;
    public Image noLightUi;
    public Text dirText;
    public Text speedText;
    public Transform steeringWheel;
    public Transform insideSpeedArrow;
    public Transform insideRpmArrow;
    public Transform insideWaterArrow;
    public CarInsideRadio radioui;
    public GameObject man;
    [Header("声音:")]
    public AudioClip flashSoundClip;
    public AudioClip breakSoundClip;
    /// <summary>
    /// 0 off, 1 left, 2 right, 3 hazard; only StartBackFreash sets it.
    /// </summary>
    int backFlashType = 0;
    /// <summary>
    /// Blink phase toggled by BackFreash. StartBackFreash resets it to false so each new blink
    /// begins with the lamps turning on.
    /// </summary>
    bool backLightIsOn = false;
    bool swperOn = false;
    /// <summary>
    /// 0 off, 1 low beam, 2 high beam; cycled by OnCarLight.
    /// </summary>
    int carLightState = 0;

    TruckUi ui;
    /// <summary>
    /// Starts false, so no brake sound plays until the truck has first moved faster than 2 along
    /// its forward axis.
    /// </summary>
    bool canBreak;
    AudioSource flashAudio;
    AudioSource breakAudio;
    void Start()
    {
        leftBackLight.SetActive(false);
        rightBackLight.SetActive(false);
        backRunLight.SetActive(false);
        breakLight.SetActive(false);
        // Dashboard starts matching carLightState 0: beam icons transparent, no-light icon opaque.
        nearUiLight.color = new Color(1, 1, 1, 0);
        farUiLight.color = new Color(1, 1, 1, 0);
        noLightUi.color = new Color(1, 1, 1, 1);
        // Update dereferences ui on every frame, so this spawn must succeed here before the first
        // Update.
        ui = ((GameObject)Instantiate(Resources.Load("MobileCarControl"))).GetComponent<TruckUi>();
        ui.twoFlashButton.GetComponent<Button>().onClick.AddListener(TwoFlash);
        ui.leftFlashButton.GetComponent<Button>().onClick.AddListener(LeftFlash);
        ui.rightFlashButton.GetComponent<Button>().onClick.AddListener(RightFlash);
        ui.wiperButton.GetComponent<Button>().onClick.AddListener(OnSwper);
        ui.carLightButton.GetComponent<Button>().onClick.AddListener(OnCarLight);
        ui.trumpetButton.onClick.AddListener(OnTrumpet);
        ui.engineButton.GetComponent<Button>().onClick.AddListener(OnEngineStart);
        ui.audioButton.GetComponent<Button>().onClick.AddListener(OnNextAudio);
        ui.resetCarButton.onClick.AddListener(ResetCar);
        // The control-scheme switcher sits on the same spawned prefab, and Update reads its nowId
        // for the control-mode timers.
        ctrlui = ui.GetComponent<CarControlUI>();
        flashAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "flashSound", 20, 100, 0f, flashSoundClip, true, true, false);
        // Silent at first; Update sets it to 1 only while an indicator mode is active and sound is
        // audible.
        flashAudio.volume = 0;
        breakAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "breakSound", 20, 100, 1f, breakSoundClip, false, false, false);
        rCCCarControllerV2 = GetComponent<RCCCarControllerV2>();
        rigidBody = GetComponent<Rigidbody>();

        radioui.StartPlay();
        dirText.gameObject.SetActive(false);
        speedText.gameObject.SetActive(false);
    }
    void OnNextAudio()
    {
        string info = CarParkGameRule.single.PlayNextMuisc();
        // An empty string from PlayNextMuisc means no track: the button reverts, the title is
        // hidden and the radio bars stop. Otherwise the title is shown upper-cased and the bars
        // start.
        if (info == string.Empty)
        {
            ui.audioButton.ChangeToNormal();
            ui.audioMusicText.gameObject.SetActive(false);
            radioui.StopPlay();
        }
        else
        {
            ui.audioButton.ChangeToSelect();
            ui.audioMusicText.gameObject.SetActive(true);
            ui.audioMusicText.text = info.ToUpper();
            radioui.StartPlay();
        }
    }
    private void OnDisable()
    {
    }
    public void SetFristCamera()
    {
        // Guarded so a call before Start has spawned the UI does nothing.
        if (ui != null)
        {
            man.SetActive(false);
            ui.biao.SetActive(false);
        }
    }
    public void SetNoFristCamera()
    {
        if (ui != null && man != null)
        {
            man.SetActive(true);
            ui.biao.SetActive(true);
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        //动态方向指示
        if (ui.carRunDir.AxisMultiplier == 1)
        {
            backRunLight.SetActive(false);
            ui.dirText.text = "D";
            dirText.text = "D";
        }
        else
        {
            // Any AxisMultiplier other than 1 counts as reverse and switches the reversing light
            // on.
            backRunLight.SetActive(true);
            ui.dirText.text = "R";
            dirText.text = "R";
        }
        //刹车灯
        if (CnControls.CnInputManager.GetAxis("Jump") == 1) breakLight.SetActive(true);
        else breakLight.SetActive(false);
        //按钮频闪状态
        if (GetComponent<RCCCarControllerV2>().engineRunning) ui.engineButton.ChangeToSelect();
        else ui.engineButton.ChangeToNormal();
        //双闪声音是否有开
        if (backFlashType != 0)
        {
            // Indicator ticking is muted by volume while time is paused (scale 0) or the mixer is
            // silent. The source itself is not stopped.
            if (TimeManager.scale != 0 && PersistentAudioSettings.MixerVolume != 0)
            {
                flashAudio.volume = 1;
            }
            else
            {
                flashAudio.volume = 0;
            }
        }
        else flashAudio.volume = 0;
        // The brake sound fires once per stop: Jump above 0.5, mixer audible, not already playing,
        // forward speed under 1 and canBreak armed. Playing disarms canBreak until forward speed
        // exceeds 2 again, so holding the brake at standstill does not retrigger it.
        if (CnControls.CnInputManager.GetAxis("Jump") > 0.5f)
        {
            if (PersistentAudioSettings.MixerVolume != 0)
                if (!breakAudio.isPlaying)
                    if (Mathf.Abs(transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z) < 1)
                        if (canBreak)
                        {
                            canBreak = false;
                            breakAudio.Play();
                        }
        }
        //重置刹车状态
        if (Mathf.Abs(transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z) > 2)
        {
            canBreak = true;
        }
        //水温
        if (GetComponent<RCCCarControllerV2>().speed < 10)
        {
            // RotateTowards with Time.deltaTime as the step moves the needle 1 degree per second,
            // so a full sweep between 0 and -40 takes about 40 s. Below speed 10 it drifts back
            // toward 0.
            ui.waterArrow.localRotation = Quaternion.RotateTowards(ui.waterArrow.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
            insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
        }
        else
        {
            ui.waterArrow.localRotation = Quaternion.RotateTowards(ui.waterArrow.localRotation, Quaternion.Euler(0, 0, -40), Time.deltaTime);
            insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, -40), Time.deltaTime);
        }
        //指针转速旋转
        ui.rpmArrow.localEulerAngles = new Vector3(0,0,GetComponent<RCCCarControllerV2>().engineRPM * -0.03f);
        // The needles scale linearly. For rpm, 3000 gives -90 degrees outside and -83.25 inside.
        // For speed, a controller speed of 40 shows 60, turning the outer needle to -82.5 degrees
        // and the inner to about -70.7.
        ui.speedArrow.localEulerAngles = new Vector3(0, 0, GetComponent<RCCCarControllerV2>().speed * 1.5f * -1.375f);
        insideRpmArrow.localEulerAngles = new Vector3(0, 0, GetComponent<RCCCarControllerV2>().engineRPM * -0.02775f);
        insideSpeedArrow.localEulerAngles = new Vector3(0, 0, GetComponent<RCCCarControllerV2>().speed * 1.5f * -1.17857f);
        // The cast truncates: 40.9 times 1.5 is 61.35, which shows as 61KM/H. The cab text uses
        // lower-case units.
        ui.speedText.text = (int)(GetComponent<RCCCarControllerV2>().speed * 1.5f)+"KM/H";
        speedText.text = (int)(GetComponent<RCCCarControllerV2>().speed * 1.5f) + "km/h";
        //转向盘旋转
        nowWheelAngle = Mathf.MoveTowards(nowWheelAngle, CnControls.CnInputManager.GetAxis("Horizontal") * 540,  500 * Time.deltaTime);
        // The wheel eases toward 540 degrees times the Horizontal axis at 500 degrees per second,
        // so centre to full lock takes about 1.08 s. Only the z angle is replaced.
        steeringWheel.localEulerAngles = new Vector3(steeringWheel.localEulerAngles.x, steeringWheel.localEulerAngles.y, nowWheelAngle);
        //闪光灯时间统计
        if (backFlashType == 1)
        {
            // Each flash mode adds only to its own timer, so hazard time is not counted as left or
            // right time.
            CarParkGameRule.single.ingameMission.openLeftFlashTime += Time.deltaTime;
        }
        if (backFlashType == 2)
        {
            CarParkGameRule.single.ingameMission.openRightFlashTime += Time.deltaTime;
        }
        if (backFlashType == 3)
        {
            CarParkGameRule.single.ingameMission.doubleFlashKeepTime += Time.deltaTime;
        }
        //雨刷时间
        if (swperOn)
        {
            CarParkGameRule.single.ingameMission.swperKeepTime += Time.deltaTime;
        }
        //极速时间
        if (rCCCarControllerV2.speed > (rCCCarControllerV2.maxspeed - 1))
        {
            // Counts time spent within 1 of the controller's maxspeed.
            CarParkGameRule.single.ingameMission.maxSpeedKeepTime += Time.deltaTime;
        }
        //行驶距离时间
        Vector3 rayA = rigidBody.velocity;
        // Vertical velocity is dropped so climbing or falling adds no distance. Speed times
        // deltaTime, summed each frame, gives distance in world units.
        rayA.y = 0;
        CarParkGameRule.single.ingameMission.totalRunDistance += rayA.magnitude * Time.deltaTime;

        CarParkGameRule.single.ingameMission.nowCarspeed = rCCCarControllerV2.speed;
        //操作方式统计
        if (ctrlui.nowId == 0) CarParkGameRule.single.ingameMission.arrowCtrlKeeptime += Time.deltaTime;
        if (ctrlui.nowId == 1) CarParkGameRule.single.ingameMission.wheelCtrlKeepTime += Time.deltaTime;
        if (ctrlui.nowId == 2) CarParkGameRule.single.ingameMission.gravityCtrlKeepTime += Time.deltaTime;
        //拖车灯念头
        if (GetComponent<PartyBus>().nowConnetBody != null)
        {
            // While a body is connected, the trailer copies the truck's current lamp activeSelf
            // states every frame.
            GetComponent<PartyBus>().nowConnetBody.GetComponent<Trailer>().SetLeftBackLight(leftBackLight.activeSelf);
            GetComponent<PartyBus>().nowConnetBody.GetComponent<Trailer>().SetRightBackLight(rightBackLight.activeSelf);
            GetComponent<PartyBus>().nowConnetBody.GetComponent<Trailer>().SetBackRunLight(backRunLight.activeSelf);
            GetComponent<PartyBus>().nowConnetBody.GetComponent<Trailer>().SetBreakLight(breakLight.activeSelf);
        }
    }
    void ResetCar()
    {
        CarParkGameRule.single.ResetCarPosition();
    }
    void OnEngineStart()
    {
        GetComponent<RCCCarControllerV2>().KillOrStartEngine();
    }
    void OnTrumpet()
    {
        MasterAudio.PlaySound("TruckSiren");
    }
    void OnCarLight()
    {
        // Cycles 0, 1, 2, then back to 0. The button sprite index equals the state, so its icons
        // array needs three entries.
        carLightState++;
        if (carLightState > 2) carLightState = 0;
        ui.carLightButton.ChangeTo(carLightState);
        if (carLightState == 0)
        {
            //关灯
            nearLight.SetActive(false);
            farLight.SetActive(false);
            nearUiLight.color = new Color(1, 1, 1, 0);
            farUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 1);
        }
        if (carLightState == 1)
        {
            //打开近光灯
            nearLight.SetActive(true);
            farLight.SetActive(false);
            nearUiLight.color = new Color(0, 1, 0);
            farUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 0);
        }
        if (carLightState == 2)
        {
            //打开远光灯
            nearLight.SetActive(false);
            farLight.SetActive(true);
            nearUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 0);
            farUiLight.color = new Color(0, 1, 0);
        }
    }
    void OnSwper()
    {

        if (swperOn)
        {
            swperOn = false;
            ui.wiperButton.ChangeToNormal();
            //关
            swperRight.DOKill();
            swperLeft.DOKill();
            swperRight.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
            swperLeft.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
        }
        else
        {
            swperOn = true;
            ui.wiperButton.ChangeToSelect();
            //开
            if (isRightSwper)
            {
                swperRight.DOLocalRotate(new Vector3(0, 0, -84), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            else
            {
                swperRight.DOLocalRotate(new Vector3(0, 0, 84), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            swperLeft.DOLocalRotate(new Vector3(0, 0, 84), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }


    public void LeftFlash()
    {
        StartBackFreash(1);
    }
    public void RightFlash()
    {
        StartBackFreash(2);
    }
    public void TwoFlash()
    {
        StartBackFreash(3);
    }
    /// <summary>
    /// 后车灯闪烁
    /// 0 关闭闪烁
    /// 1 打开左边等
    /// 2 打开右边灯
    /// 3 打开双闪
    /// </summary>
    public void StartBackFreash(int type)
    {
        // Every call first clears lamps, dashboard arrows, buttons and any pending blink, so a
        // mode change starts from all lamps off.
        leftBackLight.SetActive(false);
        rightBackLight.SetActive(false);
        backLightIsOn = false;
        CancelInvoke("BackFreash");
        ui.leftFlashButton.ChangeToNormal();
        ui.rightFlashButton.ChangeToNormal();
        ui.twoFlashButton.ChangeToNormal();

        rightFlashUiLight.color = Color.white;
        leftFlashUiLight.color = Color.white;
        // Pressing the active mode's button again turns it off. For example, LeftFlash while
        // backFlashType is 1 leaves everything cleared with type 0.
        if (type == backFlashType)
        {
            backFlashType = 0;
            return;
        }
        // Restarting the source makes the tick sound begin again for the new mode.
        flashAudio.Stop();
        flashAudio.Play();
        backFlashType = type;
        // The first tick after 0.01 s lights the lamps, then every 0.5 s they toggle, giving a
        // one-second on/off cycle.
        InvokeRepeating("BackFreash", 0.01f, 0.5f);

    }

    void BackFreash()
    {
        // Off phase: types 1 and 3 dim the left lamp, types 2 and 3 dim the right, and the
        // matching button returns to normal.
        if (backLightIsOn)
        {
            if (backFlashType == 1||backFlashType ==3)
            {
                leftBackLight.SetActive(false);
                leftFlashUiLight.color = Color.white;
            }
            if (backFlashType == 2||backFlashType==3)
            {
                rightBackLight.SetActive(false);
                rightFlashUiLight.color = Color.white;
            }
                if (backFlashType == 1)
                {
                    ui.leftFlashButton.ChangeToNormal();
                }
                if (backFlashType == 2)
                {
                    ui.rightFlashButton.ChangeToNormal();
                }
                if (backFlashType == 3)
                {
                    ui.twoFlashButton.ChangeToNormal();
                }
                backLightIsOn = false;
        }
        else
        {
            // The on phase mirrors the off phase: lamps lit, dashboard arrows green and the
            // matching button selected.
            if (backFlashType == 1 || backFlashType == 3)
            {
                leftBackLight.SetActive(true);
                leftFlashUiLight.color = Color.green;
            }
            if (backFlashType == 2 || backFlashType == 3)
            {
                rightBackLight.SetActive(true);
                rightFlashUiLight.color = Color.green;
            }
                if (backFlashType == 1)
                {
                    ui.leftFlashButton.ChangeToSelect();
                }
                if (backFlashType == 2)
                {
                    ui.rightFlashButton.ChangeToSelect();
                }
                if (backFlashType == 3)
                {
                    ui.twoFlashButton.ChangeToSelect();
                }
                backLightIsOn = true;
        }
    }
    /// <summary>
    /// Set in Start; Update reads nowId from it each frame for the control-mode timers.
    /// </summary>
    CarControlUI ctrlui;
    /// <summary>
    /// Current wheel angle, kept between frames so MoveTowards can ease toward the input.
    /// </summary>
    float nowWheelAngle;

    private RCCCarControllerV2 rCCCarControllerV2;
    private Rigidbody rigidBody;

    void OnCollisionEnter(Collision collision)
    {
        //当碰撞大于1时候进入碰撞
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 5)
        {
            return;
        }
        // Only impacts with at least one contact and a relative speed of 5 or more reach here.
        // Each one shakes the camera and counts a hit, and also counts an NPC hit when the other
        // collider is on the NpcCar layer.
        CarParkGameRule.single.followCamera.ShakeCamera(0.5f, 1f, 50, 90);
        CarParkGameRule.single.ingameMission.AddHit();
        if (LayerMask.LayerToName(collision.collider.gameObject.layer) == "NpcCar")
        {
            CarParkGameRule.single.ingameMission.AddNpcHit();
        }
       
    }
}
