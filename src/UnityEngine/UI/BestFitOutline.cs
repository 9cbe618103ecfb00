/*
 * Outline effect for best-fit Text whose offset shrinks with the font size the text actually uses.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// Adds an outline to a UI element.
    /// </summary>
    [AddComponentMenu("UI/Effects/BestFit Outline", 15)]
    public class BestFitOutline : Shadow
    {
        protected BestFitOutline()
        { }

        public override void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();
            float scale = 1;
            if (text && text.resizeTextForBestFit)
            {
                // Ratio of the font size used to one less than the maximum: 14 used with a maximum
                // of 29 gives 0.5, so the outline halves along with the text.
                scale = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }

            int start = 0;
            int end = verts.Count;
            // Four passes, each offset diagonally by the scaled distance; each pass starts where
            // the previous one ended, at the vertices that pass appended.
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * scale, effectDistance.y * scale);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * scale, -effectDistance.y * scale);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * scale, effectDistance.y * scale);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * scale, -effectDistance.y * scale);

        }
    }
}
