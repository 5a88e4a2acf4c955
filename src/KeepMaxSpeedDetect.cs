/*
 * Completes an in-game mission once ingameMission.maxSpeedKeepTime, read each frame, exceeds
 * keepTime seconds, then deactivates its object.
 */
using UnityEngine;

public class KeepMaxSpeedDetect : EasyPrefabExData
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
        if(CarParkGameRule.single.ingameMission.maxSpeedKeepTime > keepTime)
        {
            CarParkGameRule.single.CompleteInGameMission(missionId);
            this.gameObject.SetActive(false);
        }
    }
}
