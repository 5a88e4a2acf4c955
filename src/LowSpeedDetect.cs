/*
 * Fails an in-game mission when the car spends too long below lowSpeed, after showing the
 * mission's star at start.
 */
using UnityEngine;

public class LowSpeedDetect : EasyPrefabExData
{
    public float lowSpeed = 5f;
    public float keepTime = 10f;
    public int missionId = 2;

    // Use this for initialization
    void Start()
    {
        CarParkGameRule.single.ingameMission.OpenStar(missionId);
        CarParkGameRule.single.ingameMission.FreashStars();
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<int>(missionId, "missionId");
        RegisterValue<float>(lowSpeed, "lowSpeed");
        RegisterValue<float>(keepTime, "keepTime");
    }

    // Update is called once per frame
    void Update()
    {
        if(CarParkGameRule.single.ingameMission.nowCarspeed < lowSpeed)
        {
            // keepTime works as a shrinking budget that never refills: frames at or above lowSpeed
            // only pause it, so with 10 seconds and lowSpeed 5, ten seconds in total below 5 fail
            // the mission.
            keepTime -= Time.deltaTime;
            if (keepTime < 0)
            {
                CarParkGameRule.single.FailInGameMission(missionId);
                this.gameObject.SetActive(false);
            }
        }
    }
}
