using UnityEngine;

/// <summary>
/// Turns the steering wheel up to 10 degrees with the input, at 50 degrees per second. The -90 x is
/// kept fixed.
/// </summary>
public class TLJHear : MonoBehaviour
{

    private float nowangel = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        nowangel = Mathf.MoveTowards(nowangel, UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") * 10f, 50f * Time.deltaTime);
        transform.localEulerAngles = new Vector3(-90, nowangel, 0);
    }
}
