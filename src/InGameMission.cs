/*
 * Holds a level's three mission texts, star flags and the running counters that CarMachineCtrl
 * writes each frame, and finds the nearest target on the ground plane. InitData fills missionInfos
 * from the level record and must run before FailInfo or SucceedInfo. OpenStar and CloseStar set
 * the star flags, which reach the screen only when FreashStars is called. The hit counters grow
 * only while isInCanNotHitTrigger is true.
 */
using GameDataEditor;
using GameDataEditor.DesignPatterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CarCameraButton : MonoBehaviour
{
    public string cameraName;
}
public class InGameMission : MonoBehaviour {


    public bool star1;
    public bool star2;
    public bool star3;

    public List<string> missionInfos;
    GDELevelDataData levelData;

    //任务细节参数
    public List<Transform> mainTarget = new List<Transform>();
    public List<Transform> othertarget = new List<Transform>();
	// Use this for initialization
	void Start () {
    }

    public void InitData(GDELevelDataData data)
    {
        levelData = data;
        // The list is rebuilt on each call, so calling again replaces the texts instead of
        // appending. Index 0 holds mission1.
        missionInfos = new List<string>();
        missionInfos.Add(data.mission1);
        missionInfos.Add(data.mission2);
        missionInfos.Add(data.mission3);
    }

    /// <summary>
    /// The index is 1-based into missionInfos, and the label shows it as TASK1 to TASK3.
    /// </summary>
    public string FailInfo(int index)
    {
        // For example, 2 gives TASK2 followed by mission2. An index of 0 or 4 throws, since the
        // list holds three entries.
        return "TASK" + index.ToString()+" "+missionInfos[index - 1]; 
    }
    public string SucceedInfo(int index)
    {
        // Builds exactly the same text as FailInfo.
        return "TASK" + index.ToString()+" "+missionInfos[index - 1];
    }
    public void OpenStar(int index)
    {
        // Any index other than 1 to 3 changes nothing, and the same holds for CloseStar.
        if (index == 1)
        {
            star1 = true;
        }
        if (index == 2)
        {
            star2 = true;
        }
        if (index == 3)
        {
            star3 = true;
        }
    }
    public void CloseStar(int index)
    {
        if (index == 1)
        {
            star1 = false;
        }
        if (index == 2)
        {
            star2 = false;
        }
        if (index == 3)
        {
            star3 = false;
        }
    }

    public void FreashStars()
    {
        // Each flag maps to the tween BestStar1, BestStar2 or BestStar3 and is shown or hidden on
        // every call, so the stars always match the current flags.
        if (star1)
        {
            UITween.ShowTween("BestStar1");
        }
        else
        {
            UITween.HideTween("BestStar1");
        }
        if (star2)
        {
            UITween.ShowTween("BestStar2");
        }
        else
        {
            UITween.HideTween("BestStar2");
        }
        if (star3)
        {
            UITween.ShowTween("BestStar3");
        }
        else
        {
            UITween.HideTween("BestStar3");
        }
    }
    #region====================事件计数==========================
    public int npcHitTimes;
    public int totalHitTimes;
    public void AddNpcHit()
    {
        // Hits while isInCanNotHitTrigger is false are not counted at all; the same gate applies
        // in AddHit.
        if (isInCanNotHitTrigger)
        {
            npcHitTimes++;
        }
    }
    public void AddHit()
    {
        if (isInCanNotHitTrigger)
        {
            totalHitTimes++;
        }
    }
    [Header("记录相关:")]
    public float nowCarspeed;
    public float openLeftFlashTime;
    public float openRightFlashTime;
    public float doubleFlashKeepTime = 0f;
    public float swperKeepTime = 0f;
    public float firstCameraKeepTime = 0f;
    public float maxSpeedKeepTime = 0f;
    //计算没有碰撞的时候车的距离
    public float totalRunDistance;

    public float arrowCtrlKeeptime = 0f;
    public float wheelCtrlKeepTime = 0f;
    public float gravityCtrlKeepTime = 0f;

    /// <summary>
    /// The gate for both hit counters; false by default.
    /// </summary>
    public bool isInCanNotHitTrigger = false;
    //停车查分
    public int parkFailTimes = 0;
    #endregion
    #region====================额外功能======================================
    Vector3 point1;
    Vector3 point2;
    float GetTwoTargetDistance(Transform target1,Transform target2)
    {
        // Heights are zeroed so only horizontal separation counts. point1 and point2 are reused
        // fields rather than locals.
        point1 = target1.position;
        point2 = target2.position;
        point1.y = 0;
        point2.y = 0;
        return Vector3.Distance(point1, point2);
    }


    /// <summary>
    /// isother picks othertarget, otherwise mainTarget. An empty list returns null, and a single
    /// entry is returned without any measuring.
    /// </summary>
    public Transform GetNearestTarget(Transform self, bool isother)
    {
        if (isother == true)
        {
            if(othertarget.Count == 0)
            {
                return null;
            }
            if (othertarget.Count == 1)
            {
                return othertarget[0];
            }
            Transform near = othertarget[0];
            for (int i =1;i< othertarget.Count;i++)
            {
                // The strict comparison keeps the earlier target on ties: with targets at 5, 3 and
                // 3 units, the second one wins.
                if (GetTwoTargetDistance(near, self) > GetTwoTargetDistance(othertarget[i], self))
                {
                    near = othertarget[i];
                }
            }
            return near;
        }
        else
        {
            if (mainTarget.Count == 0)
            {
                return null;
            }
            if (mainTarget.Count == 1)
            {
                return mainTarget[0];
            }
            Transform near = mainTarget[0];
            for (int i = 1; i < mainTarget.Count; i++)
            {
                if (GetTwoTargetDistance(near, self) > GetTwoTargetDistance(mainTarget[i], self))
                {
                    near = mainTarget[i];
                }
            }
            return near;
        }
    }

    #endregion
}
