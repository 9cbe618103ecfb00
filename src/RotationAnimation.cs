/*
 * Rotates a RectTransform from startValue to endValue with DOTween on Start, looping loopCount
 * times (-1 loops forever) and ignoring Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;

public class RotationAnimation : MonoBehaviour {
    public float delay;
    public RectTransform item;
    public Vector3 startValue;
    public Vector3 endValue;

    public RotateMode rotateMode;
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
        item.localEulerAngles = startValue;
        item.DOLocalRotate(endValue, duration, rotateMode).SetLoops(loopCount, loopType).SetUpdate(true).SetEase(easeType).SetDelay(delay);
        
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
