using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The minimap: an Image under mapRect for each point and map block, placed from its world x/z.
/// The map centres on the Player point (or on worldCenter without one); mapScale is UI units per
/// world unit.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public static MiniMap single;
    public RectTransform mapRect;
    public Vector3 worldCenter;
    public float mapScale = 1f;

    List<MiniMapPoint> points = new List<MiniMapPoint>();
    List<MiniMapKuai> kuais = new List<MiniMapKuai>();

    void Awake()
    {
        single = this;
        if (mapRect == null)
        {
            mapRect = transform as RectTransform;
        }
    }

    void OnDestroy()
    {
        if (single == this)
        {
            single = null;
        }
    }

    public void AddPoint(MiniMapPoint point)
    {
        if (point == null || points.Contains(point))
        {
            return;
        }
        points.Add(point);
        if (point.inMiniMapUI == null)
        {
            point.inMiniMapUI = MakeImage("Point", point.pointSptite, point.uiColor, new Vector2(point.width, point.height));
        }
        point.inMiniMapUI.gameObject.SetActive(true);
        point.inMiniMapUI.transform.SetAsLastSibling();
    }

    public void RemovePoint(MiniMapPoint point)
    {
        points.Remove(point);
        if (point != null && point.inMiniMapUI != null)
        {
            point.inMiniMapUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A block is listed once and keeps one image; a block whose image was destroyed (on
    /// disable) gets a new one while it is active.
    /// </summary>
    public void AddMapKuai(MiniMapKuai kuai)
    {
        if (kuai == null)
        {
            return;
        }
        if (!kuais.Contains(kuai))
        {
            kuais.Add(kuai);
        }
        CheckKuaiImage(kuai);
    }

    void CheckKuaiImage(MiniMapKuai kuai)
    {
        if (kuai.inMiniMapUI == null)
        {
            kuai.inMiniMapUI = MakeImage("Kuai", kuai.mapSprite, kuai.uiColor, Vector2.one * kuai.size);
            // Blocks are drawn under the points.
            kuai.inMiniMapUI.transform.SetAsFirstSibling();
        }
    }

    Image MakeImage(string name, Sprite sprite, Color color, Vector2 size)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(mapRect, false);
        var image = go.AddComponent<Image>();
        image.sprite = sprite;
        image.color = color;
        ((RectTransform)go.transform).sizeDelta = size;
        return image;
    }

    void LateUpdate()
    {
        Vector3 center = worldCenter;
        points.RemoveAll(p => p == null);
        var player = points.Find(p => p.type == MiniMapPoint.MiniPointType.Player);
        if (player != null)
        {
            center = player.transform.position;
        }
        Vector2 half = mapRect.rect.size * 0.5f;
        foreach (var point in points)
        {
            if (point.inMiniMapUI == null)
            {
                continue;
            }
            Vector2 pos = ToMap(point.transform.position, center);
            bool inside = Mathf.Abs(pos.x) <= half.x && Mathf.Abs(pos.y) <= half.y;
            if (point.alwaysShow)
            {
                // Points off the map stay on its edge.
                pos = new Vector2(Mathf.Clamp(pos.x, -half.x, half.x), Mathf.Clamp(pos.y, -half.y, half.y));
            }
            point.inMiniMapUI.enabled = inside || point.alwaysShow;
            point.inMiniMapUI.rectTransform.anchoredPosition = pos;
        }
        kuais.RemoveAll(k => k == null);
        foreach (var kuai in kuais)
        {
            if (!kuai.gameObject.activeInHierarchy)
            {
                continue;
            }
            CheckKuaiImage(kuai);
            kuai.inMiniMapUI.rectTransform.anchoredPosition = ToMap(kuai.transform.position, center);
        }
    }

    Vector2 ToMap(Vector3 world, Vector3 center)
    {
        return new Vector2(world.x - center.x, world.z - center.z) * mapScale;
    }
}
