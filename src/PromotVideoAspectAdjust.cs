/*
 * Resizes an image's RectTransform every frame so its source texture fits a limit area in a chosen
 * way. The texture comes from the RawImage if one is assigned, otherwise from the Image's sprite.
 * Per-axis ratios of limit size to texture size are computed and adjustType picks how they are
 * used. The texture size times the chosen ratio, rounded up, becomes the new width and height.
 */
using UnityEngine;
using UnityEngine.UI;
using PromotSystem;

public class PromotVideoAspectAdjust : MonoBehaviour {

    public AspectAdjustType adjustType;
    public RectTransform limitAreaRect;
    public RawImage videoImage;
    public Image spriteImage;
    public Texture sourceTexture
    {
        get
        {
            if (videoImage != null)
            {
                return videoImage.texture;
            }
            if (spriteImage != null)
            {
                return spriteImage.sprite != null ? spriteImage.sprite.texture : null;
            }
            return null;
        }
    }
    public RectTransform adjustTargetRect
    {
        get
        {
            if (videoImage != null)
            {
                return videoImage.rectTransform;
            }
            if (spriteImage != null)
            {
                return spriteImage.rectTransform;
            }
            return null;
        }
    }
    public Vector2 limitAreaSize = Vector2.one * 96;
    [SerializeField,ReadOnly]
    Vector2 videoSourceSize = Vector2.one * 100;
    [SerializeField, ReadOnly]
    Vector3 sizeScale = Vector2.one;
    [SerializeField, ReadOnly]
    Vector2 targetSize = Vector2.one * 100;

    /// <summary>
    /// In the editor, Reset fills the references from this object's RectTransform and from the
    /// image components of its first child.
    /// </summary>
    void Reset()
    {
        limitAreaRect = GetComponent<RectTransform>();
        if (transform.childCount > 0)
        {
            videoImage = transform.GetChild(0).GetComponent<RawImage>();
            spriteImage = transform.GetChild(0).GetComponent<Image>();
        } 
    }
    private void Start()
    {
      
    }

    private void Update()
    {
        FreshImageSize();
    }

    public void FreshImageSize()
    {
        // Overwrites the inspector value on each call with the current rect size.
        limitAreaSize = limitAreaRect.rect.size;
        if (sourceTexture != null)
        {
            videoSourceSize.x = sourceTexture.width;
            videoSourceSize.y = sourceTexture.height;
        }

        // With a 200 by 100 limit and a 400 by 400 texture the ratios are 0.5 and 0.25. NoScaling
        // then stretches to exactly 200 by 100, FitInside and FitVertically give 100 by 100,
        // FitOutside and FitHorizontally give 200 by 200, and the in-between default averages to
        // 0.375 for 150 by 150.
        sizeScale = new Vector3(limitAreaSize.x / videoSourceSize.x, 
                                limitAreaSize.y / videoSourceSize.y,
                                1);
        if (adjustType == AspectAdjustType.NoScaling)
        {
            targetSize = new Vector2(Mathf.CeilToInt(videoSourceSize.x * sizeScale.x),
                                     Mathf.CeilToInt(videoSourceSize.y * sizeScale.y));
        }
        else
        {
            if (adjustType == AspectAdjustType.FitVertically)
            {
                sizeScale.z = sizeScale.y;
            }
            else if (adjustType == AspectAdjustType.FitHorizontally)
            {
                sizeScale.z = sizeScale.x;
            }
            else if (adjustType == AspectAdjustType.FitInside)
            {
                sizeScale.z = Mathf.Min(sizeScale.x, sizeScale.y);
            }
            else if (adjustType == AspectAdjustType.FitOutside)
            {
                sizeScale.z = Mathf.Max(sizeScale.x, sizeScale.y);
            }
            else
            {
                sizeScale.z = (sizeScale.x + sizeScale.y) / 2f;
            }
            targetSize = new Vector2(Mathf.CeilToInt(videoSourceSize.x * sizeScale.z),
                                     Mathf.CeilToInt(videoSourceSize.y * sizeScale.z));
        }
       

        adjustTargetRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, targetSize.x);
        adjustTargetRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, targetSize.y);
    }

    public enum AspectAdjustType
    {
        NoScaling = 0,
        FitVertically = 1,
        FitHorizontally = 2,
        FitInside = 3,
        FitOutside = 4,
        FitBetweenInsideAndOutSide = 5,
    }
}
