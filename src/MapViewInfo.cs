using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Big view of the chosen map: its picture, name and lock mark.
/// </summary>
public class MapViewInfo : MonoBehaviour {
	public Image view;
	public Text mapName;
	public GameObject lockMark;

	public void Show (Sprite sprite, string name, bool locked) {
		view.sprite = sprite;
		mapName.text = name;
		lockMark.SetActive (locked);
	}
}
