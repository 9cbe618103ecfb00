using UnityEngine;

/// <summary>
/// A waiting passenger. WalkToTarget walks it through the path's points in order, facing the way
/// it goes, and it goes inactive at the last one (it has boarded).
/// </summary>
public class DancePeople : MonoBehaviour
{
    public float speed = 3f;
    public Animator animator;

    Transform[] path;
    int index;
    bool walking;

    public void WalkToTarget(Transform[] targets)
    {
        path = targets;
        index = 0;
        walking = true;
        if (animator != null)
        {
            animator.SetTrigger("Walk");
        }
    }

    void Update()
    {
        if (!walking)
        {
            return;
        }
        while (path != null && index < path.Length && path[index] == null)
        {
            index++;
        }
        if (path == null || index >= path.Length)
        {
            walking = false;
            gameObject.SetActive(false);
            return;
        }
        Vector3 target = path[index].position;
        Vector3 dir = target - transform.position;
        dir.y = 0;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            index++;
        }
    }
}
