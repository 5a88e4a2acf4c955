using UnityEngine;

/// <summary>
/// One named view of the follow camera, in the target's own frame: the camera sits distance
/// behind and height above the target, moved by offset, and looks at the point lookAt.
/// </summary>
[System.Serializable]
public class SmoothFollowData
{
    public string name;
    public float distance = 10f;
    public float height = 4f;
    public Vector3 offset;
    public Vector3 lookAt = new Vector3(0, 1, 0);
    // How fast the camera catches up with the view; 0 or less snaps to it.
    public float damping = 5f;

    // Shown by name where the view is printed (the host's inspect).
    public override string ToString() { return name; }
}
