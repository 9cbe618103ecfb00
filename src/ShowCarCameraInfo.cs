/*
 * Each time this object is enabled, moves the main camera to a stored local position with a
 * 0.5-second DOTween move. Two context-menu commands copy the camera's position into
 * targetPosition or snap the camera to it.
 */
using UnityEngine;
using DG.Tweening;

public class ShowCarCameraInfo : MonoBehaviour {

    public Vector3 targetPosition;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        
        Camera.main.transform.DOLocalMove(targetPosition, 0.5f, false);
    }

    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.localPosition;
    }

    [ContextMenu("设置到摄像机")]
    void SetTargetCamera()
    {
        Camera.main.transform.localPosition = targetPosition;
    }
}
