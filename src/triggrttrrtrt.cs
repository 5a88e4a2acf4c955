/*
 * Logs a fixed message whenever another collider enters this object's trigger.
 */
using UnityEngine;

public class triggrttrrtrt : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("hhhhhh");
	}
}
