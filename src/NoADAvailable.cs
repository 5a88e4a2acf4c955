/*
 * Shows a no-ad message in the info window when clicked.
 */
using UnityEngine;

public class NoADAvailable : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	public void OnClick()
	{
		InfoWindowsCtrl.AddInfo(this.gameObject,"No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.");
	}
}
