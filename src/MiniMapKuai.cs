/*
 * Hands itself to MiniMap.single.AddMapKuai on Start and whenever it is enabled, and destroys its
 * minimap image object when disabled; it does nothing while no MiniMap.single exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class MiniMapKuai : MonoBehaviour
{
    public Image inMiniMapUI;
    public Sprite mapSprite;
    public float size = 130;
    public Color uiColor = Color.white;

    void Start()
    {

        if (MiniMap.single != null)
        {
            MiniMap.single.AddMapKuai(this);
        }
    }
    private void OnEnable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddMapKuai(this);
        }
    }
    void OnDisable()
    {
        if (MiniMap.single != null)
        {
            Destroy(inMiniMapUI.gameObject);
        }
    }
}
