using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Plays a looping sound while this object is active. Disabling it stops every instance of that
/// sound.
/// </summary>
public class SceneSoundPlay : MonoBehaviour {
    public string soundName = "Water_OceanLoop";
	// Use this for initialization
	void Start () {
        MasterAudio.PlaySound(soundName);
	}

    void OnDisable()
    {
        MasterAudio.StopAllOfSound(soundName);
    }
}
