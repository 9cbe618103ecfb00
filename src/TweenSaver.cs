/*
 * Component that only keeps a reference to a UITween.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenSaver : MonoBehaviour
{
    public UITween tween;
}
