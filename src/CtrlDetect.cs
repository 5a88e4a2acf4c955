/*
 * Completes an in-game mission once the player has kept a control mode for longer than keepTime
 * seconds, then deactivates its own object. GetExData hands the tuning fields to the base class
 * under string keys, and Update compares them each frame against timers held by
 * CarParkGameRule.single.ingameMission.
 */
using UnityEngine;

public class CtrlDetect : EasyPrefabExData
{
    public bool arrowCtrl = false;
    public bool gravityCtrl = false;
    public bool wheelCtrl = true;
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
        this.RegisterValue<bool>(this.arrowCtrl, "arrowCtrl");
        this.RegisterValue<bool>(this.wheelCtrl, "wheelCtrl");
        this.RegisterValue<bool>(this.gravityCtrl, "gravityCtrl");
    }

    // Update is called once per frame
    void Update()
    {
        // Each enabled flag is checked on its own. With several flags set, whichever timer first
        // exceeds keepTime completes the mission, and deactivating the object stops later Update
        // calls.
        if (this.gravityCtrl)//仅使用重力
        {
            if (CarParkGameRule.single.ingameMission.gravityCtrlKeepTime > this.keepTime)
            {
                CarParkGameRule.single.CompleteInGameMission(this.missionId);
                base.gameObject.SetActive(false);
            }
        }
        if (this.wheelCtrl)//仅使用方向盘
        {
            if (CarParkGameRule.single.ingameMission.wheelCtrlKeepTime> this.keepTime)
            {
                CarParkGameRule.single.CompleteInGameMission(this.missionId);
                base.gameObject.SetActive(false);
            }
        }
        if (this.arrowCtrl)//仅使用箭头
        {
            if (CarParkGameRule.single.ingameMission.arrowCtrlKeeptime > this.keepTime)
            {
                CarParkGameRule.single.CompleteInGameMission(this.missionId);
                base.gameObject.SetActive(false);
            }
        }
    }
}
