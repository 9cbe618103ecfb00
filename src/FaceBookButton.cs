/*
 * Opens Facebook through the SDKManager instance when a pointer pressed on this object is
 * released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FaceBookButton : MonoBehaviour, IPointerUpHandler {

    public void OnPointerUp(PointerEventData eventData)
    {
        OpenFacebook();
    }

    public static void OpenFacebook()
    {
        SDKManager.Instance().OpenFacebook();
    }
	
}
