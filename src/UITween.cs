using UnityEngine;
using DG.Tweening;

/// <summary>
/// A panel shown and hidden by name: ShowTween scales every panel called panelName up to full
/// size, HideTween scales it down to nothing. Hidden panels stay active, and inactive ones are
/// found too, so a panel can be shown whatever state the scene left it in.
/// </summary>
public class UITween : MonoBehaviour {
	public string panelName;
	public float duration = 0.3f;

	public static void ShowTween (string name) {
		foreach (UITween panel in Find (name)) {
			panel.gameObject.SetActive (true);
			panel.Play (Vector3.one);
		}
	}

	public static void HideTween (string name) {
		foreach (UITween panel in Find (name)) {
			panel.Play (Vector3.zero);
		}
	}

	static System.Collections.Generic.List<UITween> Find (string name) {
		var found = new System.Collections.Generic.List<UITween> ();
		foreach (UITween panel in Resources.FindObjectsOfTypeAll<UITween> ()) {
			if (panel != null && panel.panelName == name) {
				found.Add (panel);
			}
		}
		return found;
	}

	void Play (Vector3 scale) {
		transform.DOKill (false);
		transform.DOScale (scale, duration);
	}
}
