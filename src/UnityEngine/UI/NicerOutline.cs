/*
 * Outline effect that draws eight offset copies of a graphic's vertices in effectColor, four
 * diagonal and four straight. ModifyVertices scales the distance for best-fit Text and runs
 * ApplyShadow once per direction. The property setters store or clamp their values and mark the
 * graphic's vertices dirty so the mesh is rebuilt.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// Adds an outline to a graphic that is applied at a specified distance.
    /// </summary>
    [AddComponentMenu("UI/Effects/NicerOutline", 15)]
    public class NicerOutline : BaseVertexEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        /// <summary>
        /// Color for the effect
        /// </summary>
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        /// <summary>
        /// How far is the shadow from the graphic.
        /// </summary>
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                // Each axis is clamped to -600..600, so 750 becomes 600.
                if (value.x > 600)
                    value.x = 600;
                if (value.x < -600)
                    value.x = -600;

                if (value.y > 600)
                    value.y = 600;
                if (value.y < -600)
                    value.y = -600;

                if (m_EffectDistance == value)
                    return;

                m_EffectDistance = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// Should the shadow inherit the alpha from the graphic?
        /// </summary>
        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }
        public NicerOutline()
        { }

        protected void ApplyShadow(System.Collections.Generic.List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            // Reserves room for the copies this pass appends, at double the current count, so Add
            // does not reallocate partway through the loop.
            var neededCpacity = verts.Count * 2;
            if (verts.Capacity < neededCpacity)
                verts.Capacity = neededCpacity;

            for (int i = start; i < end; ++i)
            {
                // Each vertex in range is copied unchanged to the end of the list, and the one in
                // place becomes the shadow, so the appended block keeps the original for the next
                // pass.
                UIVertex vt = verts[i];
                verts.Add(vt);

                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha)
                    newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                verts[i] = vt;
            }
        }

        public override void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();
            float scale = 1;
            if (text && text.resizeTextForBestFit)
            {
                // Same best-fit ratio: the font size used over one less than the maximum, so 14
                // used with a maximum of 29 gives 0.5.
                scale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }

            float scaleX = effectDistance.x * scale;
            float scaleY = effectDistance.y * scale;

            // Eight passes, each on the block the previous pass appended. For n vertices the list
            // ends at 9n, with the eight shadow blocks first and the untouched copy last, drawn
            // last.
            int start = 0;
            int end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, scaleX, scaleY);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, scaleX, -scaleY);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -scaleX, scaleY);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -scaleX, -scaleY);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, scaleX, 0);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -scaleX, 0);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, 0, scaleY);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, 0, -scaleY);
        }

        protected override void OnValidate()
        {
            // Goes through the setter so that values typed in the inspector are clamped too.
            effectDistance = m_EffectDistance;

            base.OnValidate();
        }
    }
}
