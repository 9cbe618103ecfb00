/*
 * Moves with a target and eases a camera rig toward one of the cams presets chosen by index: by
 * Rigidbody speed, by the index of a CameraTriggerInfo on a CAM-tagged trigger, or fixed at 3
 * after a ShakeCamera notification.
 */
using UnityEngine;
using DG.Tweening;

public class Camera2d : MonoBehaviour {
    public Transform target;
    public Transform ccamera;
    public Transform[] cams;
    public int nowIndex;
    public float changeSpeed = 10;
    public float angleSpeed = 100;
    public float yPositionOffset;
    public float xangleOffset;
    public bool isInTriiger;
    public bool autoChange = true;
    // Use this for initialization
    void Start() {
        NotificationCenter.DefaultCenter.AddObserver(this, "ShakeCamera");
    }

    /// <summary>
    /// Besides shaking the child camera, this pins preset 3 and turns off speed-based switching for
    /// good.
    /// </summary>
    void ShakeCamera(NotificationCenter.Notification note) {
        ccamera.FindChild("Camera").DOShakePosition(2, 1, 20, 90);
        nowIndex = 3;
        changeSpeed = 10;
        angleSpeed = 1000;
        autoChange = false;
    }

    // Update is called once per frame
    void Update() {
        transform.position = target.position;
        ccamera.localPosition = Vector3.Lerp(ccamera.localPosition, cams[nowIndex].localPosition, changeSpeed * Time.deltaTime);
        // Lerp clamps its factor to 1, so with angleSpeed 1000 the rotation snaps to the preset
        // almost at once.
        ccamera.localRotation = Quaternion.Lerp(ccamera.localRotation, cams[nowIndex].localRotation, angleSpeed * Time.deltaTime);
        if (isInTriiger) {
            return;
        }
        if (!autoChange) {
            return;
        }
        // The checks run in order and the last match wins: speed 1 gives 0, speed 10 gives 1,
        // speed 40 first sets 1 then 2.
        if (target.GetComponent<Rigidbody>().velocity.magnitude <= 2) {
            nowIndex = 0;

        }
        if (target.GetComponent<Rigidbody>().velocity.magnitude > 2) {
            nowIndex = 1;

        }
        if (target.GetComponent<Rigidbody>().velocity.magnitude > 30) {
            nowIndex = 2;

        }
    }


    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "CAM") {
            isInTriiger = false;
        }

    }
    /// <summary>
    /// Only a CAM-tagged trigger carrying CameraTriggerInfo overrides the index; leaving any CAM
    /// trigger returns control to speed.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "CAM") {
            if (other.gameObject.GetComponent<CameraTriggerInfo>()) {
                isInTriiger = true;
                nowIndex = other.gameObject.GetComponent<CameraTriggerInfo>().index;
            }
        }
    }
}
