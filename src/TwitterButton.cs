/*
 * Opens the Twitter page through SDKManager when a pointer is released over this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TwitterButton : MonoBehaviour, IPointerUpHandler {

    public void OnPointerUp(PointerEventData eventData)
    {
        OpenTwitter();
    }

    public static void OpenTwitter()
    {
         SDKManager.Instance().OpenTwitter();
    }
}
