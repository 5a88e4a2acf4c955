using UnityEngine;

/// <summary>
/// The towing part of the truck: nowConnetBody is the trailer hooked on, or null when none is.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public GameObject nowConnetBody;
}
