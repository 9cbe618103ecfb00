// Stand-in for the Unity engine (UnityEngine.UI): the vertex-effect base of Unity 5.0/5.1 (IVertexModifier,
// BaseVertexEffect) and the Shadow effect working on a UIVertex list.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IVertexModifier
    {
        void ModifyVertices(List<UIVertex> verts);
    }

    public abstract partial class BaseVertexEffect : UIBehaviour, IVertexModifier
    {
        [System.NonSerialized] Graphic m_Graphic;

        protected Graphic graphic
        {
            get
            {
                if (m_Graphic == null) m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }

        public abstract void ModifyVertices(List<UIVertex> verts);

        protected override void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
    }

    public partial class Shadow : BaseVertexEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;

        protected Shadow() { }

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); }
        }

        // Each axis is kept within +-600.
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                value.x = Mathf.Clamp(value.x, -600f, 600f);
                value.y = Mathf.Clamp(value.y, -600f, 600f);
                if (m_EffectDistance == value) return;
                m_EffectDistance = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }

        // Appends an unchanged copy of verts[start..end) and turns the originals into the shadow: moved
        // by (x, y) and given the effect colour (alpha scaled by the vertex alpha when useGraphicAlpha).
        // The copies come later in the list, so they are drawn over the shadow.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            if (verts.Capacity < verts.Count * 2) verts.Capacity = verts.Count * 2;
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
                Color32 c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive()) return;
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
        }
    }
}
