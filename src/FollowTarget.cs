/*
 * Each frame moves this object straight toward the assigned target at followSpeed units per second
 * without overshooting; with no target it stays put.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    [SerializeField] private float followSpeed = 10f;
    private Transform target;

    void Update()
    {
        if (target != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, followSpeed * Time.deltaTime);
        }
    }

    public void SetTarget(Transform _target)
    {
        target = _target;
    }
}
