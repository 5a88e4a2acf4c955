using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message popup made from the "InfoWindowsCtrl" prefab under "FWindow". Yes (or OK) sends the
/// yes message to the target, No the no message, each when both are set; then it closes. Only
/// one popup lives at a time.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour {
	static InfoWindowsCtrl sington;
	public Text info;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;
	public GameObject messTarget;
	public string yesFunction;
	public string noFunction;

	public static void AddInfo (GameObject target, string info, string yes = "", bool onlyOk = false, string no = "") {
		if (sington != null) {
			Destroy (sington.gameObject);
		}
		sington = ((GameObject)Instantiate (Resources.Load ("InfoWindowsCtrl"))).GetComponent<InfoWindowsCtrl> ();
		// Scale and anchor are reset after parenting so the popup sits centred at normal size.
		sington.transform.SetParent (GameObject.Find ("FWindow").transform, false);
		sington.transform.localScale = Vector3.one;
		sington.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
		sington.info.text = info;
		sington.messTarget = target;
		sington.yesFunction = yes;
		sington.noFunction = no;
		sington.yesButton.SetActive (!onlyOk);
		sington.noButton.SetActive (!onlyOk);
		sington.okButton.SetActive (onlyOk);
	}

	public void OnYes () {
		Close (yesFunction);
	}

	public void OnNo () {
		Close (noFunction);
	}

	void Close (string message) {
		if (messTarget != null && !string.IsNullOrEmpty (message)) {
			messTarget.SendMessage (message);
		}
		Destroy (gameObject);
	}
}
