/*
 * Swaps the sprite on this object's Image within icons: 0 for normal, 1 for selected, or any index
 * through ChangeTo, which the light button drives with 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 双状态按钮
/// </summary>
public class TwoStateButton : MonoBehaviour {
    public string buttonName;
    public Sprite[] icons;
    [ContextMenu("ChangeToNormal")]
    public void ChangeToNormal()
    {
        GetComponent<Image>().sprite = icons[0];
    }
    [ContextMenu("ChangeToSelect")]
    public void ChangeToSelect()
    {
        GetComponent<Image>().sprite = icons[1];
    }
    public void ChangeTo(int id)
    {
        GetComponent<Image>().sprite = icons[id];
    }
}
