using DarkTonic.MasterAudio;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's rule: starts the missions with the current level's data, runs the level clock,
/// shows mission results, plays the cab radio and puts the truck back at its start.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;
    public InGameMission ingameMission;
    public SmoothFollow followCamera;
    public Transform truck;
    public Text infoText;
    public float infoShowTime = 3f;
    // The clock counts down from startTime; 0 takes the road's BestTime.
    public float startTime = 120f;
    public RoadMapCreator roadMap;
    public float time;
    public List<string> radioTracks = new List<string>();

    int nowTrack = -1;
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        single = this;
        if (startTime <= 0 && roadMap != null) startTime = roadMap.BestTime;
        // Set here, before the detectors' Start turns their limits into clock values.
        time = startTime;
        startPosition = truck.position;
        startRotation = truck.rotation;
        ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));
    }

    void Update()
    {
        time = Mathf.Max(0, time - Time.deltaTime);
    }

    public void CompleteInGameMission(int id)
    {
        ingameMission.OpenStar(id);
        ingameMission.FreashStars();
        ShowInfo(ingameMission.SucceedInfo(id), Color.green);
    }

    public void FailInGameMission(int id)
    {
        ingameMission.CloseStar(id);
        ingameMission.FreashStars();
        ShowInfo(ingameMission.FailInfo(id), Color.red);
    }

    void ShowInfo(string info, Color color)
    {
        infoText.text = info;
        infoText.color = color;
        infoText.gameObject.SetActive(true);
        CancelInvoke("HideInfo");
        Invoke("HideInfo", infoShowTime);
    }

    void HideInfo()
    {
        infoText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops the track playing and starts the next one, returning its name. After the last track
    /// the radio is off and "" is returned; the next call starts again at the first.
    /// </summary>
    public string PlayNextMuisc()
    {
        if (nowTrack >= 0) MasterAudio.StopAllOfSound(radioTracks[nowTrack]);
        nowTrack++;
        if (nowTrack >= radioTracks.Count)
        {
            nowTrack = -1;
            return string.Empty;
        }
        MasterAudio.PlaySound(radioTracks[nowTrack]);
        return radioTracks[nowTrack];
    }

    /// <summary>
    /// Puts the truck back at the pose it had when the level woke, stopped.
    /// </summary>
    public void ResetCarPosition()
    {
        truck.position = startPosition;
        truck.rotation = startRotation;
        Rigidbody body = truck.GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }
}
