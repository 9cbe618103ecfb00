// Stand-in for the Unity engine (UnityEngine): the engine-side UI types: Canvas, CanvasGroup, Font, text
// enums, TextGenerator (filled by UI.Text's layout estimate) and UIVertex.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool pixelPerfect;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;

        public bool isRootCanvas { get { Transform p = transform.parent; return p == null || p.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public sealed partial class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public sealed partial class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public int fontSize;
        public bool dynamic = true;
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }
    }

    // Layout results of a UI.Text, estimated (see UI.Text); filled when Text.cachedTextGenerator is read.
    public sealed partial class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
        public int lineCount { get; internal set; }
        public int characterCount { get; internal set; }
        public int characterCountVisible { get { return characterCount; } }
        public Rect rectExtents { get; internal set; }
    }

    public partial struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector4 tangent;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
            uv0 = Vector2.zero,
            uv1 = Vector2.zero
        };
    }
}
