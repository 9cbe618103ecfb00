/*
 * Scales a RectTransform from startValue to endValue with DOTween on Start, looping as set and
 * ignoring Time.timeScale; StartTween first kills the tweens on item so a restart does not stack
 * tweens.
 */
using UnityEngine;
using DG.Tweening;
public class ScaleAnimation : MonoBehaviour
{
    public float delay;
    public RectTransform item;
    public Vector3 startValue;
    public Vector3 endValue;
    public LoopType loopType;
    public float duration = 1;
    public Ease easeType = Ease.Linear;
    public int loopCount = -1;

    private void Start()
    {
        StartTween();
    }
    [ContextMenu("StartTween")]
    public void StartTween()
    {
        EndTween();
        item.localScale = startValue;
        item.DOScale(endValue, duration).SetLoops(loopCount, loopType).SetUpdate(true).SetEase(easeType).SetDelay(delay);

    }

    [ContextMenu("EndTween")]
    public void EndTween()
    {
        item.DOKill(false);
    }

    public void OnDestroy()
    {
        EndTween();
    }
}
