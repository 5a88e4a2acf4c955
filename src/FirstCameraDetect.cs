/*
 * Completes the given in-game mission once ingameMission.firstCameraKeepTime strictly exceeds
 * keepTime, then deactivates its object so Update stops checking while it stays inactive.
 */
using UnityEngine;

public class FirstCameraDetect : EasyPrefabExData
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
        if(CarParkGameRule.single.ingameMission.firstCameraKeepTime > keepTime)
        {
            CarParkGameRule.single.CompleteInGameMission(missionId);
            gameObject.SetActive(false);
        }
    }
}
