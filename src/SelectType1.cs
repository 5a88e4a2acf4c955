using UnityEngine;

/// <summary>
/// The level page selector's type; LevelSelect only holds a reference to it.
/// </summary>
public class SelectType1 : MonoBehaviour {
}
