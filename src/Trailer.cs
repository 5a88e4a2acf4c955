/*
 * Sets up a trailer. Its rigidbody takes the centre of mass from the center child and starts
 * kinematic, and its local pose is restored from pos and angle. Half a second later it is moved
 * under the parent of its root. The light setters toggle each light only when it is assigned, and
 * two context menu commands find lights by child name and save the current local pose into pos and
 * angle.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {
	public Transform center;	
	public Vector3 pos;
	public Vector3 angle;

	public GameObject leftBackLight;
	public GameObject rightBackLight;
	public GameObject backRunLight;
	public GameObject breakLight;

	void Start()
	{
		GetComponent<Rigidbody>().centerOfMass = center.localPosition;
		GetComponent<Rigidbody>().isKinematic = true;
		this.transform.localPosition = pos;
		this.transform.localEulerAngles = angle;		
		Invoke("Init",0.5f);
	}

	void Init()
	{
		// Passing true keeps the world position and rotation reached in Start while changing
		// parent.
		transform.SetParent(this.transform.root.parent,true);
	}

	public void SetLeftBackLight(bool active)
	{	
		if(leftBackLight != null)
		{
			leftBackLight.SetActive(active);	
		}
	}

	public void SetRightBackLight(bool active)
	{	
		if(rightBackLight != null)
		{
			rightBackLight.SetActive(active);	
		}
	
	}

	public void SetBackRunLight(bool active)
	{
		if(backRunLight != null)
		{		
			backRunLight.SetActive(active);
		}	
	}

	public void SetBreakLight(bool active)
	{
		if(breakLight != null)
		{
			breakLight.SetActive(active);
		}	
	}

	[ContextMenu("SearchLightObject")]
	void SearchLightObject()
	{
		Transform[] tlist = GetComponentsInChildren<Transform>();

		for(int i=0;i<tlist.Length;i++)
		{
			if(tlist[i].gameObject.name == "LeftLight")
				leftBackLight = tlist[i].gameObject;
			
			if(tlist[i].gameObject.name == "RightLight")
				rightBackLight = tlist[i].gameObject;
			
			if(tlist[i].gameObject.name == "BackLight")
				backRunLight = tlist[i].gameObject;	
			
			if(tlist[i].gameObject.name == "BreakLight")
				breakLight = tlist[i].gameObject;

		}
	
	}


	public void Connect()
	{

	}

	[ContextMenu("SaveData")]
	void SaveData()
	{
		pos = this.transform.localPosition; 
		angle = this.transform.localEulerAngles;
	}
}
