/*
 * Fills a map preview card with a title and an image. When the map is locked it dims the image to
 * half grey and shows a lock icon.
 */
using UnityEngine;

using UnityEngine.UI;

public class MapViewInfo : MonoBehaviour {
    public Text name;
    public Image view;
    public Image lockImage;

	// Use this for initialization
	void Start () {
		
	}

    public void Show(Sprite image, string map, bool lockmap) {
        Debug.Log("ggg");
        name.text = map;
        view.sprite = image;
        if (lockmap)
        {
            lockImage.enabled = true;
            view.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            lockImage.enabled = false;
            view.color = Color.white;
        }
    }
}
