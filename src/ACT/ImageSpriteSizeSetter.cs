using UnityEngine;
using UnityEngine.UI;

namespace ACT
{
    /// <summary>
    /// Sets an Image's sprite and sizes the Image to the sprite's shape, fitted inside maxSize.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageSpriteSizeSetter : MonoBehaviour
    {
        public Vector2 maxSize = new Vector2(100, 100);

        public void SetSprite(Sprite sprite)
        {
            var image = GetComponent<Image>();
            image.sprite = sprite;
            if (sprite == null || sprite.rect.width <= 0 || sprite.rect.height <= 0)
            {
                return;
            }
            float scale = Mathf.Min(maxSize.x / sprite.rect.width, maxSize.y / sprite.rect.height);
            ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height) * scale;
        }
    }
}
