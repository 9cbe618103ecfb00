/*
 * Press feedback via DOTween: pressing scales the element to scaleTarget, and releasing it or
 * moving the pointer off it scales it back to oldScale, with the same duration and ease both ways.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScaleTween : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler
{
    public Vector3 scaleTarget = new Vector3(1.1f, 1.1f, 1.1f);
    public float tweenTime = 0.3f;
    public Ease ease = Ease.OutExpo;
    /// <summary>
    /// This is not read from the transform, so it must match the element's resting scale.
    /// </summary>
    public Vector3 oldScale = Vector3.one;
    // Use this for initialization
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so it still plays while the game
        // is paused.
        transform.DOScale(scaleTarget, tweenTime).SetEase(ease).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.DOScale(oldScale, tweenTime).SetEase(ease).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(oldScale, tweenTime).SetEase(ease).SetUpdate(true);
    }
}
