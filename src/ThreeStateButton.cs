/*
 * A tab-style button with a selected highlight and a red notification dot. Reset fills the
 * references from the Button and from the RedPoint and SelectedImage children.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour {
    public Button _button;
    public Image redPoint;
    public GameObject selectedObj;
    public void Reset()
    {
        _button = GetComponent<Button>();
        redPoint = transform.FindChild("RedPoint").GetComponent<Image>();
        selectedObj = transform.FindChild("SelectedImage").gameObject;
    }







    [ContextMenu("SetChoosed")]
    public void SetChoosed(bool setChoosed = true) {
        //设置为选中
        selectedObj.SetActive(setChoosed);
        //灭掉需求红点
        redPoint.enabled = !setChoosed;
    }

    public void SetResPoint(bool setEnable) {
        redPoint.gameObject.SetActive(setEnable);
    }

    public void SetLight(bool isLight=true) {

        if (isLight) {
            if (!redPoint.gameObject.activeSelf) {
                redPoint.gameObject.SetActive(isLight);
            }
        }
        else {
            if (redPoint.gameObject.activeSelf) {
                redPoint.gameObject.SetActive(isLight);
            }
        }
       
    }


}
