using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of an ItemListCtrl; data is the item's name. OnClick posts the list's notification
/// with this button as sender.
/// </summary>
public class ItemBuyButton : MonoBehaviour {
	public string data;
	public ItemListCtrl list;
	public Text label;

	void Start () {
		if (label != null) {
			label.text = data;
		}
	}

	public void OnClick () {
		NotificationCenter.DefaultCenter.PostNotification (this, list.notification);
	}
}
