/*
 * Draws a cube gizmo at this object's position, sized by its local scale; the colour is applied
 * only when not on a mobile platform.
 */
using UnityEngine;

public class TriggerDraw : MonoBehaviour
{
    public Color color = Color.yellow;
    private void OnDrawGizmos()
    {
        if (!Application.isMobilePlatform)
        {
            Gizmos.color = color;
        }
       
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
}
