using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace PromotSystem
{
    /// <summary>
    /// Tweens a graphic's colour from fromColor to toColor, e.g. the face shown while a promo video loads.
    /// </summary>
    public class ColorAniamtion : MonoBehaviour
    {
        public Graphic target;
        public Color fromColor = Color.white;
        public Color toColor = new Color(1, 1, 1, 0);
        public float duration = 0.5f;

        public void StartTween()
        {
            if (target == null)
            {
                target = GetComponent<Graphic>();
            }
            if (target == null)
            {
                return;
            }
            target.DOKill();
            target.color = fromColor;
            target.DOColor(toColor, duration);
        }
    }
}
