// Working replacement for the DOTween tweening plug-in (DG.Tweening): the shortcut tweens on engine objects
// (Transform, Graphic, CanvasGroup) and DOKill. The component is the tween's target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly Func<Vector3, Vector3, float, Vector3> V3 = (a, b, t) => a + (b - a) * t;
        static readonly Func<Color, Color, float, Color> Col = (a, b, t) => a + (b - a) * t;
        static readonly Func<float, float, float, float> F = (a, b, t) => a + (b - a) * t;
        static readonly System.Random rng = new System.Random();

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, V3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(target, () => target.localPosition,
                v => target.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v,
                endValue, duration, V3);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        // Fast: shortest way to the end angles; FastBeyond360: the euler values as given;
        // WorldAxisAdd/LocalAxisAdd: endValue is added as a rotation about world/local axes.
        static Tweener Rotate(Transform tr, bool local, Vector3 end, float duration, RotateMode mode)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                Quaternion start = Quaternion.identity;
                Tweener tw = Tweener.Make(tr, () => Vector3.zero, v =>
                {
                    Quaternion add = Quaternion.Euler(v);
                    Quaternion q = mode == RotateMode.LocalAxisAdd ? start * add : add * start;
                    if (local) tr.localRotation = q; else tr.rotation = q;
                }, end, duration, V3);
                tw.startup = () => start = local ? tr.localRotation : tr.rotation;
                return tw;
            }
            Func<Vector3> get = () =>
            {
                Vector3 s = local ? tr.localEulerAngles : tr.eulerAngles;
                if (mode == RotateMode.Fast)
                    s = new Vector3(end.x - Delta(s.x, end.x), end.y - Delta(s.y, end.y), end.z - Delta(s.z, end.z));
                return s;
            };
            return Tweener.Make(tr, get, v => { if (local) tr.localEulerAngles = v; else tr.eulerAngles = v; }, end, duration, V3);
        }

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // Shakes localPosition around its start (vibrato shakes per second, fading out) and ends back there.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // This stub ignores randomness and gives each shake point a fully random direction. In
            // DOTween, randomness limits how many degrees each shake may turn from the last, and 0
            // shakes along one direction.
            int count = Math.Max(1, (int)(duration * vibrato));
            Vector3[] points = new Vector3[count + 1];
            for (int i = 0; i < count; i++)
            {
                Vector3 dir = new Vector3((float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1);
                points[i] = dir.normalized * strength * (fadeOut ? 1f - (float)i / count : 1f);
            }
            points[0] = Vector3.zero;
            points[count] = Vector3.zero;
            Vector3 start = Vector3.zero;
            Tweener tw = Tweener.Make(target, () => 0f, p =>
            {
                float x = Mathf.Clamp01(p) * count;
                int i = Math.Min((int)x, count - 1);
                Vector3 v = start + V3(points[i], points[i + 1], x - i);
                target.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
            }, 1f, duration, F);
            tw.startup = () => start = target.localPosition;
            tw.ease = Ease.Linear;
            return tw;
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweener.Make(target, () => target.color, v => target.color = v, endValue, duration, Col);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, F);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, F);
        }

        // Kills the tweens that target this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
