using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the copies of item under content, left to right in rows of columns, and keeps them.
/// Each copy's anchoredPosition3D is its place in the grid, so a list can be scrolled to it.
/// </summary>
public class LevelListMaker : MonoBehaviour {
	public GameObject item;
	public RectTransform content;
	public int columns = 5;
	public Vector2 cellSize = new Vector2 (200, 200);
	List<GameObject> icons = new List<GameObject> ();

	public List<GameObject> MakeList (int count) {
		for (int i = 0; i < count; i++) {
			GameObject copy = (GameObject)Instantiate (item);
			copy.transform.SetParent (content, false);
			copy.SetActive (true);
			copy.GetComponent<RectTransform> ().anchoredPosition3D =
				new Vector3 (i % columns * cellSize.x, -(i / columns) * cellSize.y, 0);
			icons.Add (copy);
		}
		return icons;
	}

	public List<GameObject> GetIconList () {
		return icons;
	}
}
