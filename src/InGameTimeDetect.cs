/*
 * Fails an in-game mission once the level clock falls below a limit fixed at start, after showing
 * the mission's star.
 */
using UnityEngine;

public class InGameTimeDetect : EasyPrefabExData
{
    public int maxTime = 1;
    public int missionId = 2;

    // Use this for initialization
    void Start()
    {
        CarParkGameRule.single.ingameMission.OpenStar(missionId);
        CarParkGameRule.single.ingameMission.FreashStars();
        // Turns maxTime from an allowance into a clock value: with time 60 and maxTime 1 it
        // becomes 59, and Update fails the mission once time falls below 59.
        maxTime = (int)(CarParkGameRule.single.time - maxTime);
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
        if (CarParkGameRule.single.time < maxTime)
        {
            CarParkGameRule.single.FailInGameMission(missionId);
            this.gameObject.SetActive(false);
        }
    }
}
