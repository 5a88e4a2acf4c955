/*
 * Posts an "OutSide" notification when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class OutSideTriger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
        }
    }
}
