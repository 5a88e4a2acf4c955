/*
 * Switches between on-screen control schemes by keeping exactly one of the contrls objects active.
 * At start it applies the choice saved in PlayerPrefs under CtrlType, and it records the active
 * index in nowId for others to read.
 */
using UnityEngine;

public class CarControlUI : MonoBehaviour {
    public GameObject[] contrls;
    public int nowId;
    // Use this for initialization
    void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashCtrl");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }

	public void FreashCtrl(NotificationCenter.Notification info)
	{
        ChangeCtrl(PlayerPrefs.GetInt("CtrlType", 0));
    }
    public void ChangeCtrl(int id)
    {
        for(int i = 0; i < contrls.Length; i++)
        {
            contrls[i].SetActive(false);
        }
        // id must be a valid index into contrls, and the menu items use 0 to 2. Everything else is
        // switched off first, so only this one stays active.
        contrls[id].SetActive(true);
        nowId = id;
    }
    [ContextMenu("ChangeTo1")]
    public void ChangeTo1()
    {
        ChangeCtrl(0);
    }
    [ContextMenu("ChangeTo2")]
    public void ChangeTo2()
    {
        ChangeCtrl(1);
    }
    [ContextMenu("ChangeTo3")]
    public void ChangeTo3()
    {
        ChangeCtrl(2);
    }
}
