/*
 * Completes an in-game mission when both the left and right flash timers in ingameMission have
 * passed their own thresholds, then deactivates its object and, on level 1, may start a tip.
 */
using UnityEngine;

public class FlashLightDetect : EasyPrefabExData
{
    public float leftKeepTime = 1f;
    public float rightKeepTime = 1f;
    public int missionId = 2;

    // Use this for initialization
    void Start()
    {

    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<float>(leftKeepTime, "leftKeepTime");
        RegisterValue<float>(rightKeepTime, "rightKeepTime");
        RegisterValue<int>(missionId, "missionId");
    }

    // Update is called once per frame
    void Update()
    {
        // Both sides are needed: with the defaults of 1 second each, holding only the left flash
        // for 5 seconds completes nothing.
        if (CarParkGameRule.single.ingameMission.openLeftFlashTime > leftKeepTime && CarParkGameRule.single.ingameMission.openRightFlashTime > rightKeepTime)
        {
            CarParkGameRule.single.CompleteInGameMission(missionId);
            this.gameObject.SetActive(false);
            if (Main.Sington().GetUserData().nowlevel == 1 && GameObject.Find("(Level1Tip3)") != null)
            {
                if (!GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().used)
                {
                    GameObject.Find("(Level1Tip3)").GetComponent<TipNode>().MissionStart();
                }
            }
        }
    }
}
