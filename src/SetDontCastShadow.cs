/*
 * Turns off shadow casting once in Awake on every renderer under this object, including inactive
 * children.
 */
using UnityEngine;
using UnityEngine.Rendering;
public class SetDontCastShadow : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Renderer[] renders = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].shadowCastingMode = ShadowCastingMode.Off;
        }
	}
}
