// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Image, RawImage and Text as state (no drawing).
// Text estimates its layout: a character is fontSize * 0.5 wide, a line fontSize * lineSpacing high.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        // Nothing is drawn, so nothing is rebuilt.
        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }

    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; SetAllDirty(); } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }

        // Unity's rule: sprite pixels over (sprite pixelsPerUnit / canvas referencePixelsPerUnit).
        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = overrideSprite != null ? overrideSprite.pixelsPerUnit : 100f;
                Canvas c = canvas;
                return spritePpu / (c != null ? c.referencePixelsPerUnit : 100f);
            }
        }

        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
            SetAllDirty();
        }
    }

    public partial class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; SetVerticesDirty(); } }

        public override void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (m_Texture == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height);
        }
    }

    public partial class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] bool m_BestFit;
        [SerializeField] int m_MinSize = 10;
        [SerializeField] int m_MaxSize = 40;
        [SerializeField] bool m_RichText = true;
        [SerializeField] HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] float m_LineSpacing = 1f;
        [NonSerialized] TextGenerator m_Generator;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                SetVerticesDirty();
            }
        }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetVerticesDirty(); } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; SetVerticesDirty(); } }
        public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; SetVerticesDirty(); } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; SetVerticesDirty(); } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; SetVerticesDirty(); } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; SetVerticesDirty(); } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; SetVerticesDirty(); } }

        /// <summary>
        /// Every read reruns the estimate from the current text and rect, and refills the same
        /// generator object. Unity fills its cached generator only when the graphic rebuilds.
        /// </summary>
        public TextGenerator cachedTextGenerator { get { return Generate(); } }

        static readonly Regex s_Tags = new Regex(@"</?(b|i|color|size|material|quad)(=[^>]*)?[^>]*>");

        string[] Paragraphs()
        {
            string t = supportRichText ? s_Tags.Replace(m_Text, "") : m_Text;
            return t.Split('\n');
        }

        int LineCount(int size, float width)
        {
            int lines = 0;
            float charW = size * 0.5f;
            foreach (string p in Paragraphs())
                lines += width > 0f && p.Length > 0 ? Mathf.Max(1, Mathf.CeilToInt(p.Length * charW / width - 0.0001f)) : 1;
            return lines;
        }

        TextGenerator Generate()
        {
            if (m_Generator == null) m_Generator = new TextGenerator();
            RectTransform rt = rectTransform;
            Vector2 area = rt != null ? rt.rect.size : Vector2.zero;
            float width = horizontalOverflow == HorizontalWrapMode.Wrap ? area.x : 0f;
            int size = fontSize;
            if (resizeTextForBestFit)
            {
                // The largest size in [min, max] whose estimated lines fit the rect; min when none does.
                size = resizeTextMinSize;
                for (int s = resizeTextMaxSize; s >= resizeTextMinSize; s--)
                {
                    bool fitsH = horizontalOverflow == HorizontalWrapMode.Wrap || PreferredWidthAt(s) <= area.x;
                    if (fitsH && LineCount(s, width) * s * lineSpacing <= area.y) { size = s; break; }
                }
            }
            int chars = 0;
            foreach (string p in Paragraphs()) chars += p.Length;
            m_Generator.fontSizeUsedForBestFit = size;
            m_Generator.lineCount = m_Text.Length == 0 ? 0 : LineCount(size, width);
            m_Generator.characterCount = chars;
            m_Generator.rectExtents = rt != null ? rt.rect : new Rect();
            return m_Generator;
        }

        float PreferredWidthAt(int size)
        {
            float w = 0f;
            foreach (string line in Paragraphs()) w = Mathf.Max(w, line.Length * size * 0.5f);
            return w;
        }
    }
}
