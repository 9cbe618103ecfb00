using System.Collections;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// A panel WidgetManager shows and hides. Show fades the CanvasGroup in, Hide fades it out,
    /// then deactivates the panel and raises OnHide (a panel made from a prefab is then destroyed).
    /// Fades use unscaled time, so they run while the game is paused.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class Widget : MonoBehaviour
    {
        public WidgetName Id = WidgetName.None;
        public float tweenTime = 0.2f;
        public WidgetEvent OnHide = new WidgetEvent();
        /// <summary>
        /// Set by WidgetManager on the copies it makes from prefabs.
        /// </summary>
        [HideInInspector]
        public bool destroyOnHide;

        CanvasGroup canvasGroup;
        Coroutine fade;

        public CanvasGroup CanvasGroup
        {
            get
            {
                if (canvasGroup == null)
                {
                    canvasGroup = GetComponent<CanvasGroup>();
                    if (canvasGroup == null) canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
                return canvasGroup;
            }
        }

        protected virtual void Awake()
        {
        }

        public virtual void UpdateWidget()
        {
        }

        /// <summary>
        /// Called when the panel goes away for good: the manager forgets it.
        /// </summary>
        public virtual void DestroyWidget()
        {
            WidgetManager.Forget(this);
        }

        public virtual void Show(bool isPlayTween = true)
        {
            StopFade();
            if (!gameObject.activeSelf) gameObject.SetActive(true);
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;
            if (isPlayTween && tweenTime > 0 && gameObject.activeInHierarchy)
            {
                if (CanvasGroup.alpha >= 1) CanvasGroup.alpha = 0;
                fade = StartCoroutine(Fade(1, false));
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }

        public virtual void Hide(bool isPlayTween = true)
        {
            StopFade();
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
            if (isPlayTween && tweenTime > 0 && gameObject.activeInHierarchy)
            {
                fade = StartCoroutine(Fade(0, true));
            }
            else
            {
                FinishHide();
            }
        }

        /// <summary>
        /// Hidden at once, with no OnHide.
        /// </summary>
        public void SetHide()
        {
            StopFade();
            CanvasGroup.alpha = 0;
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
            if (gameObject.activeSelf) gameObject.SetActive(false);
        }

        void StopFade()
        {
            if (fade != null)
            {
                StopCoroutine(fade);
                fade = null;
            }
        }

        IEnumerator Fade(float to, bool hideAtEnd)
        {
            float from = CanvasGroup.alpha;
            float t = 0;
            while (t < tweenTime)
            {
                t += Time.unscaledDeltaTime;
                CanvasGroup.alpha = Mathf.Lerp(from, to, t / tweenTime);
                yield return null;
            }
            CanvasGroup.alpha = to;
            fade = null;
            if (hideAtEnd) FinishHide();
        }

        void FinishHide()
        {
            CanvasGroup.alpha = 0;
            if (gameObject.activeSelf) gameObject.SetActive(false);
            OnHide.Invoke();
            if (destroyOnHide) Destroy(gameObject);
        }
    }
}
