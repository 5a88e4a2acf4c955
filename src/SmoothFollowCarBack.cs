/*
 * Switches a SmoothFollow camera to the "CarBack" view when the target's speed along its own
 * forward axis drops below -2, and back to the remembered view once that speed exceeds 5.
 * Camera-change events record the last view other than CarBack in lastname. CarBack is used only
 * while that view appears in useCameraList.
 */
using UnityEngine;

public class SmoothFollowCarBack : MonoBehaviour {
	public SmoothFollow smoothFollowCamera;
	public string [] useCameraList;
	public Transform target;

	public string cameraName = "CarBack";
	public string lastname;

	void Awake () {
		smoothFollowCamera = GetComponent<SmoothFollow>();
		smoothFollowCamera.OnChangeCamera += OnCameraChange;
		Invoke("Init",0.1f);
	}

	void Init()
	{
		target = smoothFollowCamera.target;
	}

	void OnCameraChange(Transform starget, SmoothFollowData nowsfdata)
	{
		if(nowsfdata.name != cameraName)
		{
			lastname = nowsfdata.name;
		}

		target = starget;
	}

	bool IsCanUse()
	{
		for(int i=0;i<useCameraList.Length;i++)
		{
			if(useCameraList[i] == lastname)
			{
				return true;
			}
		}

		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if(target)
		{
			if(target.InverseTransformDirection(smoothFollowCamera.targetSpeed).z < -2.0f && smoothFollowCamera.nowFollowData.name != cameraName && IsCanUse())
			{
				smoothFollowCamera.ChangeCameraByName(cameraName,true);
			}

			if(target.InverseTransformDirection(smoothFollowCamera.targetSpeed).z > 5.0f && smoothFollowCamera.nowFollowData.name == cameraName)
			{
				smoothFollowCamera.ChangeCameraByName(lastname,true);
			}
		}

		// Leaves CarBack whenever the remembered view is not allowed, even with no target.
		if(smoothFollowCamera.nowFollowData.name == cameraName && !IsCanUse())
		{
			smoothFollowCamera.ChangeCameraByName(lastname,true);
		}
	}
}
