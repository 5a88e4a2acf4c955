/*
 * Builds the level-select page for the user's current scene. Start keeps only LevelData records
 * whose belongscene matches, creates one icon per record and configures its number, stars, weather
 * and lock. It then scrolls to the user's current level. The page opens the task panel when an
 * icon posts "FreshTaskText".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;
public class LevelSelect : MonoBehaviour {
	public LevelListMaker maker;
	public SelectType1 pageSelect;
	public RectTransform pagePanel;
	public TaskPlanel taskPlane;
	// Use this for initialization
	void Start () {
	
		List<string> keys = new List<string> ();
		
			List<string> scenekeys = Main.Sington().GetKeysBySchema ("LevelData");
		foreach(string key in scenekeys){
			GDELevelDataData leveldata;
			Main.Sington().GetGameDate().TryGetCustom(key,out leveldata);
			if(leveldata.belongscene== Main.Sington().GetUserData ().nowScene){
				keys.Add(key);
			}
		}
		
		List<GameObject> icons = maker.MakeList (keys.Count);
		for(int i=0;i<icons.Count;i++){
			GDELevelDataData thisleveldata;
			Main.Sington().GetGameDate().TryGetCustom(keys[i],out thisleveldata);
			// Drops the first five characters of the key and parses the rest as the level number;
			// int.Parse throws if the remainder is not numeric.
			icons[i].GetComponent<LevelIcon>().level = int.Parse(thisleveldata.Key.Remove(0,5));
			icons[i].GetComponent<LevelIcon>().starCount = thisleveldata.nowStars;
			// Weather 0 means random: Random.Range with ints returns 0 to 3 and is re-rolled on
			// every load. Any other value n is stored as n - 1.
			if(thisleveldata.weather == 0){
				thisleveldata.weatherSave = Random.Range(0,4);
			}else{
			thisleveldata.weatherSave =thisleveldata.weather-1;
			}
			icons[i].GetComponent<LevelIcon>().wheather = thisleveldata.weatherSave;
			if(!thisleveldata.isunlcok){
				icons[i].GetComponent<LevelIcon>().SetLock();
			}else{
				icons[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}
		// Deferred until after Start returns rather than run inline.
		Invoke ("SetCurrentLevel", 0.01f);
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshTaskText");
	}
	void SetCurrentLevel(){
		// nowlevel is 1-based and used as a list index, so level 1 selects the first icon. This
		// assumes icons follow level order within the scene.
		LevelIcon nowIcon1 = maker.GetIconList()[Main.Sington().GetUserData ().nowlevel-1].GetComponent<LevelIcon> ();
		nowIcon1.SetChoosed ();
		// Moves the panel by the negative of the icon's anchored position, bringing the selected
		// icon to the panel's origin.
		pagePanel.anchoredPosition3D =new Vector3(-nowIcon1.GetComponent<RectTransform> ().anchoredPosition3D.x,-nowIcon1.GetComponent<RectTransform> ().anchoredPosition3D.y,0);
	}
	public void FreshTaskText(){
		UITween.ShowTween ("TaskPanel");
		taskPlane.Show ();
	}
	public void Back(){
		ChangeScene.StartChange ("Cover", 2);
		}
	public void OnCloseTaskPanel(){
		UITween.HideTween ("TaskPanel");
	}
	public void OnPlay(){
		Loading.LoadScene ("Garage", "Loading");
	}
}
