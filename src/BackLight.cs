/*
 * Fades this sprite's alpha in while vertical input is held and the horizontal axis points to its
 * side (right when isRight is set, left otherwise), and fades it out in every other case.
 */
using UnityEngine;

public class BackLight : MonoBehaviour {
    SpriteRenderer sprender;
    public bool isRight;
    void Start() {
        sprender = GetComponent<SpriteRenderer>();
    }

    void Update() {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") != 0) {
            if (isRight) {
                if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") > 0) {
                    // Lerp with 5 times deltaTime closes a fixed share of the remaining gap each
                    // frame, about 8% at 60 fps, so the fade eases rather than moving linearly.
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                    return;
                }
            } else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") < 0) {
                sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                return;
            }
        }
        sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0, 5 * Time.deltaTime));
    }
}
