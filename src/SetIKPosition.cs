/*
 * Pulls an avatar IK goal toward a point offset in the target's local space, easing its weight in
 * each time the object is enabled.
 */
using UnityEngine;

public class SetIKPosition : MonoBehaviour
{
    public Transform target;
    public Animator animator;
    public AvatarIKGoal type;
    public Vector3 offset;
    float weight;

    Vector3 pos;
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        weight = 0;
    }

    void OnAnimatorIK()
    {
        if (target == null)
            return;
        pos = target.TransformPoint(offset);
        // The weight rises by 2 per second, so the goal reaches full effect 0.5 seconds after
        // enabling.
        weight = Mathf.MoveTowards(weight, 1, 2 * Time.deltaTime);
        animator.SetIKPositionWeight(type, weight);
        animator.SetIKPosition(type, pos);
        animator.SetIKRotation(type, target.rotation);
    }

    void OnDrawGizmos()
    {
    }
}
