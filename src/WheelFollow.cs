using UnityEngine;

public class WheelFollow : MonoBehaviour {
	public WheelCollider wheel;
	Vector3 pos;
	Quaternion rot;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Mesh follows the collider pose each frame.
		wheel.GetWorldPose(out pos, out rot);
		transform.position = pos;
		transform.rotation = rot;

		// Input drives torque directly: full vertical gives 100 motor torque, full jump 5000 brake
		// torque.
		wheel.motorTorque = CnControls.CnInputManager.GetAxis("Vertical")*100;
		wheel.brakeTorque = CnControls.CnInputManager.GetAxis("Jump")*5000;
	}
}
