/*
 * Button shown, by scale, only while a reward ad is ready. After the ad it unlocks the next level,
 * advances the user's level, stops all audio, resets time scale and reloads the current scene
 * through Loading.
 */
using UnityEngine;

public class SkipLevelButton : SDKComponent {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(SDKManager.Instance().IsRewardAdReady()) {
			this.transform.localScale = Vector3.one;
		} else {
			this.transform.localScale = Vector3.zero;
		}	
	}

	public void OnClick()
	{
		SDKManager.Instance().WatchRewardAd(this);
	}

	public override void OnRewardAdCompleted()
	{
		Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok = true;
		Main.Sington().GetUserData().nowlevel++;

		DarkTonic.MasterAudio.MasterAudio.StopEverything();
		TimeManager.scale = 1;
		Loading.LoadScene(Application.loadedLevelName,"Loading");
	}
}
