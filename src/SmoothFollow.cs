using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Follow camera with named views. It starts on the first view and reports every change through
/// OnChangeCamera; the camera buttons switch views, and the first-person view hides the driver and
/// is timed for the missions.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 targetSpeed;
    public List<SmoothFollowData> followDatas = new List<SmoothFollowData>();
    public SmoothFollowData nowFollowData;
    public string firstCameraName = "First";
    public float shakeTime;
    public event System.Action<Transform, SmoothFollowData> OnChangeCamera;

    List<CarCameraButton> hookedButtons = new List<CarCameraButton>();
    bool snap = true;
    bool firstOn;
    Vector3 followPosition;
    Vector3 shakeOffset;
    Vector3 shakeDir = Vector3.up;
    float shakeDuration;
    float shakeStrength;
    float shakeStep;
    float shakeInterval;
    float shakeRandomness;

    void Awake()
    {
        // Set at once so readers have a view before Start reports it.
        nowFollowData = followDatas[0];
    }

    void Start()
    {
        // Without a target set in the scene, the camera follows the level's truck.
        if (target == null && CarParkGameRule.single != null) target = CarParkGameRule.single.truck;
        followPosition = transform.position;
        ChangeCameraByName(followDatas[0].name, false);
    }

    /// <summary>
    /// Switches to the named view; smooth false jumps there at once. Unknown names are ignored.
    /// </summary>
    public void ChangeCameraByName(string name, bool smooth)
    {
        SmoothFollowData data = followDatas.Find(d => d.name == name);
        if (data == null) return;
        nowFollowData = data;
        snap = !smooth;
        SetFirstView(name == firstCameraName);
        if (OnChangeCamera != null) OnChangeCamera(target, data);
    }

    public void OnCameraButton(CarCameraButton button)
    {
        ChangeCameraByName(button.cameraName, true);
    }

    /// <summary>
    /// Shakes the camera like a tween shake: vibrato kicks over duration, each swinging back the
    /// other way turned at random by up to randomness degrees, fading out to the end.
    /// </summary>
    public void ShakeCamera(float duration, float strength, int vibrato, float randomness)
    {
        shakeTime = shakeDuration = duration;
        shakeStrength = strength;
        shakeInterval = duration / Mathf.Max(1, vibrato);
        shakeRandomness = randomness;
        shakeStep = 0;
    }

    void Update()
    {
        HookCameraButtons();
        if (target == null) return;
        Rigidbody body = target.GetComponent<Rigidbody>();
        targetSpeed = body != null ? body.velocity : Vector3.zero;
        if (firstOn && CarParkGameRule.single != null)
        {
            CarParkGameRule.single.ingameMission.firstCameraKeepTime += Time.deltaTime;
        }
    }

    void LateUpdate()
    {
        if (target == null) return;
        SmoothFollowData d = nowFollowData;
        Vector3 wanted = target.TransformPoint(new Vector3(0, d.height, -d.distance) + d.offset);
        float t = snap || d.damping <= 0 ? 1f : Mathf.Clamp01(d.damping * Time.deltaTime);
        snap = false;
        followPosition = Vector3.Lerp(followPosition, wanted, t);
        UpdateShake();
        transform.position = followPosition + shakeOffset;
        transform.LookAt(target.TransformPoint(d.lookAt));
    }

    void UpdateShake()
    {
        if (shakeTime <= 0)
        {
            shakeOffset = Vector3.zero;
            return;
        }
        shakeTime -= Time.deltaTime;
        shakeStep -= Time.deltaTime;
        if (shakeStep > 0) return;
        shakeStep = shakeInterval;
        Vector3 swing = Quaternion.Euler(Random.Range(-1f, 1f) * shakeRandomness, Random.Range(-1f, 1f) * shakeRandomness, 0) * -shakeDir;
        shakeDir = swing.normalized;
        shakeOffset = shakeDir * shakeStrength * Mathf.Clamp01(shakeTime / shakeDuration);
    }

    /// <summary>
    /// The control panel is spawned by the truck and its schemes are shown one at a time, so the
    /// active camera buttons are looked for every frame and each one is hooked once.
    /// </summary>
    void HookCameraButtons()
    {
        foreach (CarCameraButton cameraButton in FindObjectsOfType<CarCameraButton>())
        {
            Button button = cameraButton.GetComponent<Button>();
            if (button == null || hookedButtons.Contains(cameraButton)) continue;
            hookedButtons.Add(cameraButton);
            CarCameraButton pressed = cameraButton;
            button.onClick.AddListener(() => OnCameraButton(pressed));
        }
    }

    /// <summary>
    /// Hides the driver on entering the first-person view and shows him again on leaving it.
    /// </summary>
    void SetFirstView(bool on)
    {
        if (on == firstOn) return;
        firstOn = on;
        CarMachineCtrl car = target != null ? target.GetComponent<CarMachineCtrl>() : null;
        if (car == null) return;
        if (on) car.SetFristCamera();
        else car.SetNoFristCamera();
    }
}
