using UnityEngine;

/// <summary>
/// On a CAM-tagged trigger: the Camera2d view (its cams index) to use inside it.
/// </summary>
public class CameraTriggerInfo : MonoBehaviour
{
    public int index;
}
