/*
 * Keeps a regenerating play-point count. Instance creates the object on demand and runs Init,
 * which loads counts from user data and deadlines from PlayerPrefs. Update refills points when the
 * add deadline passes and ends the timed full mode when its deadline passes. AddPP, UsePP and
 * SetToFullMode write the count back through SaveData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PPSystem : MonoBehaviour
{
    static PPSystem single;
    /// <summary>
    /// Lazily builds the single instance on a new GameObject and calls Init before returning it.
    /// </summary>
    public static PPSystem Instance()
    {
        if (single == null)
        {
            GameObject go = new GameObject();
            go.name = "PPSystem";
            single = go.AddComponent<PPSystem>();
            single.Init();
        }
        return single;
    }

    public int nowPP;
    public int maxPP = 10;
    public float onePPAddTime = 120f;
    public float fullPPKeepTime = 120f;
    public bool isFullPPMode = false;

    public float nowTime;
    public float fullnowTime;

    double lastTime_AddPP;
    double lastTime_FullAddPP;

    public void Init()
    {
        // First-run seeding uses the field defaults of 120 seconds, since the user-data intervals
        // are read only afterwards; it also ensures the double.Parse calls below find a stored
        // string.
        if (PlayerPrefs.GetInt("PPSystemFristTimeInit", 0) == 0)
        {
            PlayerPrefs.SetInt("PPSystemFristTimeInit", 1);
            // Times are counted in seconds since DateTime.MinValue, so the count goes on across a
            // new year.
            PlayerPrefs.SetString("PPSystem_lastRemainTime_AddPP", ((DateTime.Now - DateTime.MinValue).TotalSeconds + onePPAddTime).ToString());
            PlayerPrefs.SetString("PPSystem_lastRemainTime_FullPP", ((DateTime.Now - DateTime.MinValue).TotalSeconds + fullPPKeepTime).ToString());
        }

        nowPP = Main.Sington().GetUserData().gamePP;
        maxPP = Main.Sington().GetUserData().maxPP;
        onePPAddTime = Main.Sington().GetUserData().ppAddTime;
        fullPPKeepTime = Main.Sington().GetUserData().fullppKeepTime;
        lastTime_AddPP = double.Parse(PlayerPrefs.GetString("PPSystem_lastRemainTime_AddPP"));
        lastTime_FullAddPP = double.Parse(PlayerPrefs.GetString("PPSystem_lastRemainTime_FullPP"));

        if(PlayerPrefs.GetInt("PPSystem_IsFullMode", 0) == 1)
        {
            isFullPPMode = true;
        }
    }

    void Update()
    {
        // Seconds left until the next point; this goes negative when the deadline passed while the
        // game was closed.
        nowTime = (float)(lastTime_AddPP - (DateTime.Now - DateTime.MinValue).TotalSeconds);

        if (nowTime <= 0)
        {
            // Grants one point plus one per whole interval overdue: with onePPAddTime 120 and
            // nowTime -250, (int)(-2.08) is -2, giving 3 points, and AddPP caps the total at
            // maxPP.
            AddPP(Mathf.Abs((int)(nowTime / onePPAddTime)) + 1);
            // The next deadline is a full interval from now, not from the missed deadline.
            PlayerPrefs.SetString("PPSystem_lastRemainTime_AddPP", ((DateTime.Now - DateTime.MinValue).TotalSeconds + onePPAddTime).ToString());
            lastTime_AddPP = double.Parse(PlayerPrefs.GetString("PPSystem_lastRemainTime_AddPP"));
        }

        if (isFullPPMode)
        {
            fullnowTime = (float)(lastTime_FullAddPP - (DateTime.Now - DateTime.MinValue).TotalSeconds);
            if (fullnowTime <= 0)
            {
                isFullPPMode = false;
                PlayerPrefs.SetInt("PPSystem_IsFullMode", 0);
            }
        }
    }

    /// <summary>
    /// Fills points to maxPP and starts a fullPPKeepTime window, persisting both the deadline and
    /// the mode flag so Init restores them.
    /// </summary>
    public void SetToFullMode()
    {
        isFullPPMode = true;
        nowPP = maxPP;
        SaveData();
        PlayerPrefs.SetString("PPSystem_lastRemainTime_FullPP", ((DateTime.Now - DateTime.MinValue).TotalSeconds + fullPPKeepTime).ToString());
        lastTime_FullAddPP = double.Parse(PlayerPrefs.GetString("PPSystem_lastRemainTime_FullPP"));
        PlayerPrefs.SetInt("PPSystem_IsFullMode", 1);
    }

    public string GetTime()
    {
        // nowTime 125.7 gives 2 minutes and 5 seconds, shown as "02:05".
        int tempMin = (int)(nowTime / 60.0f);
        int tempSecond = (int)(nowTime - tempMin * 60);
        return string.Format("{0:D2}:{1:D2}", tempMin, tempSecond);
    }

    public string GetFullTime()
    {
        // fullnowTime 3725 gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05".
        int tempHour = (int)(fullnowTime / 3600.0f);
        int tempMin = (int)((fullnowTime - tempHour * 3600) / 60.0f);
        int tempSecond = (int)(fullnowTime - tempHour * 3600 - tempMin * 60);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", tempHour, tempMin, tempSecond);
    }

    public bool isFull()
    {
        if (nowPP >= maxPP)
        {
            return true;
        }
        return false;
    }

    public void AddPP(int value)
    {
        nowPP += value;
        if (nowPP > maxPP)
        {
            nowPP = maxPP;
        }
        SaveData();
    }

    /// <summary>
    /// Writes only the point count to user data; deadlines and the mode flag live in PlayerPrefs.
    /// </summary>
    private void SaveData()
    {
        Main.Sington().GetUserData().gamePP = nowPP;
    }

    public void UsePP(int value = 1)
    {
        nowPP -= value;
        if(isFullPPMode)
        {
            // In full mode the count refills to maxPP when spending leaves exactly one point.
            if(nowPP == 1)
            {
                nowPP = maxPP;
            }
        }
        SaveData();
    }
}
