/*
 * Fills the map-selection screen with one SceneButton per SceneData key. It then tracks which
 * button is selected through NotificationCenter, so the info text and the shake act on the current
 * map.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;

public class SceneSelect : MonoBehaviour {
    public LevelListMaker sceneCreator;
    public SceneButton nowButton;
    public Text info;
    // Use this for initialization
    void Start () {
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        // Buttons and keys are paired by index; if MakeList returned more objects than there are
        // keys, keys[i] would go out of range.
        List<GameObject> gos = sceneCreator.MakeList(keys.Count);
        for(int i = 0; i < gos.Count; i++)
        {
            gos[i].GetComponent<SceneButton>().LoadData(keys[i]);
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        // Posted after registering FreashInfo so the selected button's FreashInfo reply finds this
        // observer already listening.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void FreashInfo(NotificationCenter.Notification note)
    {
        nowButton = note.sender.gameObject.GetComponent<SceneButton>();
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }

    public void Sake()
    {
        nowButton.GetComponent<UnlockAnimate>().shake();
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading");
    }

}
