/*
 * Holds references into the spawned mobile control prefab. CarMachineCtrl wires its buttons and
 * writes its needles, speed and direction texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckUi : MonoBehaviour {
    public TwoStateButton twoFlashButton;
    public TwoStateButton leftFlashButton;
    public TwoStateButton rightFlashButton;
    public TwoStateButton wiperButton;
    public TwoStateButton carLightButton;
    public TwoStateButton audioButton;
    public Text audioMusicText;
    public Button trumpetButton;
    public Button resetCarButton;
    public TwoStateButton engineButton;
    /// <summary>
    /// An AxisMultiplier of 1 is shown as forward (D), and any other value as reverse (R).
    /// </summary>
    public CnControls.DpadAxis carRunDir;
    public Transform speedArrow;
    public Transform rpmArrow;
    public Transform waterArrow;
    public Text speedText;
    public Text dirText;
    public GameObject biao;
}
