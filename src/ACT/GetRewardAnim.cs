using System.Collections;
using UnityEngine;

namespace ACT
{
    /// <summary>
    /// A reward icon that flies away: PlayAnim makes a copy at the icon, which moves up by
    /// moveUpDistance during the first moveUpTimePecent of duration, then (with playAnim2) flies
    /// to target for the rest of it, and is destroyed. The source can be hidden right after.
    /// </summary>
    public class GetRewardAnim : MonoBehaviour
    {
        public Transform target;
        public float duration = 1f;
        public float moveUpDistance = 50f;
        [Range(0f, 1f)]
        public float moveUpTimePecent = 0.3f;
        public bool playAnim2 = true;

        public void PlayAnim()
        {
            var copy = Instantiate(gameObject, transform.position, transform.rotation);
            copy.transform.SetParent(transform.parent, true);
            copy.transform.localScale = transform.localScale;
            copy.SetActive(true);
            var anim = copy.GetComponent<GetRewardAnim>();
            anim.StartCoroutine(anim.Fly());
        }

        IEnumerator Fly()
        {
            float upTime = duration * moveUpTimePecent;
            Vector3 start = transform.position;
            Vector3 up = start + Vector3.up * moveUpDistance;
            for (float t = 0; t < upTime; t += Time.unscaledDeltaTime)
            {
                transform.position = Vector3.Lerp(start, up, t / upTime);
                yield return null;
            }
            transform.position = up;
            if (playAnim2 && target != null)
            {
                float flyTime = duration - upTime;
                for (float t = 0; t < flyTime; t += Time.unscaledDeltaTime)
                {
                    transform.position = Vector3.Lerp(up, target.position, t / flyTime);
                    yield return null;
                }
                transform.position = target.position;
            }
            Destroy(gameObject);
        }
    }
}
