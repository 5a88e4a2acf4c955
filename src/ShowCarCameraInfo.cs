/*
 * Editor helper: its context menu copies the main camera's position into targetPosition.
 */
using UnityEngine;

public class ShowCarCameraInfo : MonoBehaviour
{
    public Vector3 targetPosition;
    void Start()
    {

    }

    void OnEnable()
    {

    }

    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.position;
    }
}
