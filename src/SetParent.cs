using UnityEngine;

/// <summary>
/// Moves this object up to the parent of its root, so it leaves its prefab hierarchy.
/// </summary>
public class SetParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Init();
	}

    void Init()
    {
        transform.parent = transform.root.parent;
    }
}
