using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves one property of its object between a hidden value and a shown value: Show goes to
/// showValue over showTime, Hide back to hideValue over hideTime, in unscaled time. The static
/// ShowTween/HideTween act on every UITween with that tweenName.
/// </summary>
public class UITween : MonoBehaviour
{
    public enum TweenType { Scale, LocalPosition, LocalRotation, Alpha }

    public string tweenName;
    public TweenType type = TweenType.Scale;
    /// <summary>
    /// For Alpha only x is used (the CanvasGroup's alpha).
    /// </summary>
    public Vector3 hideValue = Vector3.zero;
    public Vector3 showValue = Vector3.one;
    public float showTime = 0.3f;
    public float hideTime = 0.3f;
    public bool deactivateOnHide;
    /// <summary>
    /// The starting state, applied in Awake; afterwards it follows Show and Hide.
    /// </summary>
    public bool isShow;

    static List<UITween> tweens = new List<UITween>();
    float progress;

    public static void ShowTween(string name)
    {
        foreach (var tween in Find(name))
        {
            tween.Show();
        }
    }

    public static void HideTween(string name)
    {
        foreach (var tween in Find(name))
        {
            tween.Hide();
        }
    }

    static List<UITween> Find(string name)
    {
        tweens.RemoveAll(t => t == null);
        return tweens.FindAll(t => t.tweenName == name);
    }

    void Awake()
    {
        if (!tweens.Contains(this))
        {
            tweens.Add(this);
        }
        progress = isShow ? 1 : 0;
        Apply();
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    public void Show()
    {
        // Activated first, so a first Awake starts from the saved state and the tween runs from
        // there.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        isShow = true;
        if (showTime <= 0 || !gameObject.activeInHierarchy)
        {
            progress = 1;
            Apply();
        }
    }

    public void Hide()
    {
        isShow = false;
        if (hideTime <= 0 || !gameObject.activeInHierarchy)
        {
            SetHide();
        }
    }

    /// <summary>
    /// Hidden at once.
    /// </summary>
    public void SetHide()
    {
        isShow = false;
        progress = 0;
        Apply();
        if (deactivateOnHide && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        float target = isShow ? 1 : 0;
        if (progress == target)
        {
            return;
        }
        float time = isShow ? showTime : hideTime;
        progress = time > 0 ? Mathf.MoveTowards(progress, target, Time.unscaledDeltaTime / time) : target;
        Apply();
        if (progress == 0 && deactivateOnHide)
        {
            gameObject.SetActive(false);
        }
    }

    void Apply()
    {
        // Eased out: fast at the start, slow at the end.
        float t = 1 - (1 - progress) * (1 - progress);
        Vector3 value = Vector3.LerpUnclamped(hideValue, showValue, t);
        switch (type)
        {
            case TweenType.Scale:
                transform.localScale = value;
                break;
            case TweenType.LocalPosition:
                transform.localPosition = value;
                break;
            case TweenType.LocalRotation:
                transform.localEulerAngles = value;
                break;
            case TweenType.Alpha:
                var group = GetComponent<CanvasGroup>();
                if (group == null)
                {
                    group = gameObject.AddComponent<CanvasGroup>();
                }
                group.alpha = value.x;
                break;
        }
    }
}
