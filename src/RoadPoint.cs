using UnityEngine;

/// <summary>
/// A waypoint of the AI cars' road; next is the point after it (null ends the road).
/// </summary>
public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
}
