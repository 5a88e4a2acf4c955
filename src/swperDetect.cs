/*
 * Completes an in-game mission once ingameMission.swperKeepTime exceeds keepTime, 5 seconds by
 * default, then deactivates its object so Update no longer runs.
 */
using UnityEngine;

public class swperDetect : EasyPrefabExData
{
    public float keepTime = 5f;
    public int missionId = 2;

    // Use this for initialization
    void Start()
    {

    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<float>(keepTime, "keepTime");
        RegisterValue<int>(missionId, "missionId");
    }

    // Update is called once per frame
    void Update()
    {
        if (CarParkGameRule.single.ingameMission.swperKeepTime > keepTime)
        {
            CarParkGameRule.single.CompleteInGameMission(missionId);
            gameObject.SetActive(false);
        }
    }
}
