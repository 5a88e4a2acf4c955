/*
 * Hides its object at start when the level after the user's current level is already unlocked.
 */
using UnityEngine;

public class NextLevelIsUnlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok)
		{
			this.gameObject.SetActive(false);
		}
	}

}
