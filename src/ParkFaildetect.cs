/*
 * Fails an in-game mission once ingameMission.parkFailTimes reaches maxTime, after showing the
 * mission's star at start.
 */
using UnityEngine;

public class ParkFaildetect : EasyPrefabExData
{
    public int maxTime = 1;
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
        RegisterValue<int>(maxTime, "maxTime");
    }

    // Update is called once per frame
    void Update()
    {
        // The check is inclusive, so the default maxTime of 1 fails the mission on the first
        // failed park.
        if (CarParkGameRule.single.ingameMission.parkFailTimes >= maxTime)
        {
            CarParkGameRule.single.FailInGameMission(missionId);
            this.gameObject.SetActive(false);
        }
    }
}
