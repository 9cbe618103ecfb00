// Stand-in for the Unity engine (UnityEngine): the engine-side UI types: Canvas, CanvasGroup, text enums,
// TextGenerator (filled by UI.Text's layout estimate) and UIVertex.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

    public sealed partial class Canvas : Behaviour
    {
        public float referencePixelsPerUnit = 100f;
    }

    public sealed partial class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    // Layout results of a UI.Text, estimated (see UI.Text); filled when Text.cachedTextGenerator is read.
    public sealed partial class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
        public int lineCount { get; internal set; }
        public int characterCount { get; internal set; }
        public Rect rectExtents { get; internal set; }
    }

    public partial struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
