/*
 * Marks an object for the minimap. It adds itself through MiniMap.single.AddPoint on Start and on
 * enable, and removes itself with RemovePoint on disable; it skips both while no MiniMap.single
 * exists. The public fields hold its sprite, colour, size and type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public Sprite pointSptite;
    public Image inMiniMapUI;

    public enum MiniPointType { Player, Other }
    public MiniPointType type = MiniPointType.Other;
    public Color uiColor = Color.white;

    public bool alwaysShow = true;
    public float width = 32;
    public float height = 32;
    // Use this for initialization
    void Start()
    {

        //立刻加入小地图点
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }

    }
    private void OnEnable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }
    void OnDisable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.RemovePoint(this);
        }
    }
}
