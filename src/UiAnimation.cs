using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A pulse of the object's scale (up by size and back over duration). loop 0 plays it once and
/// then calls onEnd; any other value loops it until the object is disabled.
/// </summary>
public class UiAnimation : MonoBehaviour {
	public int loop;
	public float duration = 0.5f;
	public float size = 0.2f;
	float time = -1;
	bool unscaled;
	UnityAction onEnd;
	Vector3 baseScale;

	public void PlayOnce (UnityAction onEnd, bool ignoreTimeScale) {
		if (time < 0) {
			baseScale = transform.localScale;
		}
		this.onEnd = onEnd;
		unscaled = ignoreTimeScale;
		time = 0;
	}

	void Update () {
		if (time < 0) {
			return;
		}
		time += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (loop == 0 && time >= duration) {
			Stop ();
			if (onEnd != null) {
				onEnd ();
			}
			return;
		}
		float t = time % duration / duration;
		transform.localScale = baseScale * (1 + size * Mathf.Sin (t * Mathf.PI));
	}

	void OnDisable () {
		if (time >= 0) {
			Stop ();
		}
	}

	void Stop () {
		time = -1;
		transform.localScale = baseScale;
	}
}
