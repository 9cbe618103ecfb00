using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Plays a row of sprites on an Image, frameTime seconds per frame. loop 0 plays the row once,
/// n above 0 plays it n more times, below 0 repeats it until played again or stopped.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public Image target;
    public Sprite[] frames = new Sprite[0];
    public float frameTime = 0.1f;
    public int loop;

    Coroutine playing;

    public void StartPlay()
    {
        PlayOnce(null, false);
    }

    /// <summary>
    /// callback runs when the last round ends (never for an endless loop). An inactive object
    /// cannot play, so the callback then runs at once.
    /// </summary>
    public void PlayOnce(UnityAction callback, bool ignoreTimeScale)
    {
        if (playing != null)
        {
            StopCoroutine(playing);
            playing = null;
        }
        if (!gameObject.activeInHierarchy)
        {
            if (callback != null) callback();
            return;
        }
        playing = StartCoroutine(Play(callback, ignoreTimeScale));
    }

    IEnumerator Play(UnityAction callback, bool ignoreTimeScale)
    {
        if (target == null) target = GetComponent<Image>();
        for (int round = 0; loop < 0 || round <= loop; round++)
        {
            for (int i = 0; i < frames.Length; i++)
            {
                if (target != null) target.sprite = frames[i];
                float t = 0;
                while (t < frameTime)
                {
                    yield return null;
                    t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                }
            }
            if (frames.Length == 0) break;
        }
        playing = null;
        if (callback != null) callback();
    }
}
