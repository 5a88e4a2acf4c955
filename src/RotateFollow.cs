using UnityEngine;

/// <summary>
/// Copies only the target's world x rotation onto the local x axis and zeroes y and z.
/// </summary>
public class RotateFollow : MonoBehaviour {
    public Transform target;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.localEulerAngles = new Vector3(target.eulerAngles.x, 0, 0);
    }
}
