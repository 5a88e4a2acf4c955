using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Plays a looping sound while this object is active. Disabling it stops every instance of that
/// sound.
/// </summary>
public class SceneSoundPlay : MonoBehaviour {
    public string soundName = "Water_OceanLoop";
	// Plays each time the object is enabled, so it sounds again after OnDisable stopped it.
	void OnEnable () {
        MasterAudio.PlaySound(soundName);
	}

    void OnDisable()
    {
        MasterAudio.StopAllOfSound(soundName);
    }
}
