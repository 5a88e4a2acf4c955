/*
 * Completes an in-game mission once the double-flash timer in ingameMission passes keepTime, then
 * deactivates its object.
 */
using UnityEngine;

public class DoubleFlashDetect : EasyPrefabExData
{
    public float keepTime = 1f;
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
        if (CarParkGameRule.single.ingameMission.doubleFlashKeepTime> keepTime)
        {
            CarParkGameRule.single.CompleteInGameMission(missionId);
            this.gameObject.SetActive(false);
            // On level 1 only, finishing this mission also starts the Level1Tip3 tip unless that
            // TipNode is already marked used; the null check lets levels without that object skip
            // it.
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
