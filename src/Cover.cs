/*
 * Runs the cover screen: it shows the cover tween, turns the sound and music toggles off when
 * their saved volumes are zero, and maps toggle changes to volumes of 1 or 0. The play button
 * sends first-time players to Help and everyone else to LevelSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class Cover : MonoBehaviour {
	public Toggle music;
	public Toggle sound;
	private bool isSettingOpen = false;

	void Start () {
		UITween.ShowTween("Cover");
		if(PersistentAudioSettings.MixerVolume == 0)
		{
			sound.isOn = false;
		}

		if(PersistentAudioSettings.MusicVolume == 0)
		{
			music.isOn = false;
		}

		// Called only for its side effect; the returned value is not used.
		Main.Sington();

	}

	public void OnSound(bool ison)
	{
		if(ison)
		{
			PersistentAudioSettings.MixerVolume = 1;
		}else
		{
			PersistentAudioSettings.MixerVolume = 0;
		}
	}

	public void OnMusic(bool ison)
	{
		if(ison)
		{
			PersistentAudioSettings.MusicVolume = 1;
		}else
		{
			PersistentAudioSettings.MusicVolume = 0;
		}
	}

	/// <summary>
	/// Tracks open state locally; OnCloseSetting clears it too.
	/// </summary>
	public void OnSetting()
	{
		if(!isSettingOpen)
		{
			isSettingOpen = true;
			UITween.ShowTween("Setting");
		}else
		{
			isSettingOpen = false;
			UITween.HideTween("Setting");
		}
	}

	public void OnCloseSetting()
	{
		isSettingOpen = false;
		UITween.HideTween("Setting");
	}

	public void OnHelp()
	{
		ChangeScene.StartChange("Help", 2);
	}

	public void OnPlayer()
	{
		// GetInt returns 0 when the key is unset, and the key is then set to 1, so only the first
		// press goes to Help.
		if(PlayerPrefs.GetInt("FristTime",0) == 0)
		{			
			ChangeScene.StartChange("Help",2);
			PlayerPrefs.SetInt("FristTime",1);
		}else
		{
			ChangeScene.StartChange("LevelSelect",2);
		}
	}
}
