/*
 * Reveals tipInfo letter by letter: it tweens currentLength from startValue to endValue while
 * ignoring Time.timeScale, and on each update shows that many leading characters.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TextAnimation : MonoBehaviour
{
    public float delay;
    public Text item;
    public string tipInfo;
    public float currentLength;
    public float startValue;
    public float endValue;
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
        currentLength = startValue;
        FreshText();
        // SetId(this) lets EndTween kill only this component's tween.
        DOTween.To(() => currentLength, x => currentLength = x, endValue, duration).SetLoops(loopCount, loopType).SetUpdate(true).SetEase(easeType).OnUpdate(FreshText).SetId(this).SetDelay(delay);
    }

    void FreshText()
    {
        // The length is truncated to an int and clamped to the range 0 to tipInfo.Length: for
        // "Loading..." a value of 4.7 shows "Load", and any value of 10 or more shows the whole
        // string.
        item.text = tipInfo.Substring(0, Mathf.Clamp((int)currentLength, 0, tipInfo.Length));
    }

    [ContextMenu("EndTween")]
    public void EndTween()
    {
        DOTween.Kill(this);
    }

    public void OnDestroy()
    {
        EndTween();
    }
}
