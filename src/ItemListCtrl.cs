using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of item buttons (paints, wheels or boards). A press on one posts notification
/// ("ChangeColor", "ChangeWheel" or "ChangeBoard") with the button as sender.
/// </summary>
public class ItemListCtrl : MonoBehaviour {
	public string notification;
	public GameObject item;
	List<GameObject> buttons = new List<GameObject> ();

	/// <summary>
	/// Replaces the buttons with one per item name; each copy is named after its item.
	/// </summary>
	public void CreatList (List<string> list) {
		foreach (GameObject old in buttons) {
			Destroy (old);
		}
		buttons.Clear ();
		foreach (string data in list) {
			GameObject copy = (GameObject)Instantiate (item);
			copy.name = data;
			copy.transform.SetParent (transform, false);
			copy.SetActive (true);
			ItemBuyButton button = copy.GetComponent<ItemBuyButton> ();
			button.data = data;
			button.list = this;
			buttons.Add (copy);
		}
	}
}
