using UnityEngine;

/// <summary>
/// A tutorial tip: the node stays active so it can be found by name, while its panel stays hidden
/// until the mission that leads to it starts it.
/// </summary>
public class TipNode : MonoBehaviour
{
    public GameObject tipPanel;
    public bool used;

    /// <summary>
    /// Shows the tip and marks it used, so callers start it only once.
    /// </summary>
    public void MissionStart()
    {
        tipPanel.SetActive(true);
        used = true;
    }
}
