/*
 * Shows one message dialog at a time. AddInfo destroys any dialog already open and loads the
 * Dialog resource under the object named FWindow. It then fills in the text and stores a target
 * object and the method names to call on it. OnYes and OnNo send those names to the target with
 * SendMessage and then destroy the dialog. Tip mode shows only the ok button; otherwise the yes
 * and no buttons are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour
{
    public const string notEnoughMoney = "Not enough cash!\nDo you want to buy some?";
    public const string noAdAvailableCheckInternet = "No Ad Available!\nPLEASE CHECK YOUR INTERNET CONNECTION.";
    public const string checkInternet = "Please check your internet connection";

    /// <summary>
    /// Holds the dialog currently open, so the next AddInfo call can destroy it first.
    /// </summary>
    static InfoWindowsCtrl sington;
    public Text info;
    public Transform body;
    public GameObject messTarget;
    public string messFunction;
    public string noFunction;
    public GameObject ok;
    public GameObject yes;
    public GameObject no;
    public void OnYes()
    {

        messTarget.SendMessage(messFunction);
        Destroy(this.gameObject);
    }
    public void OnNo()
    {
        // An empty noFunction means No only closes the dialog.
        if (noFunction != string.Empty)
        {
            messTarget.SendMessage(noFunction);
        }

        Destroy(this.gameObject);
    }
    public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false, string nofunction = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.transform.parent = GameObject.Find("FWindow").transform;
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;

        // Buttons are hidden by scaling them to zero rather than by deactivating them.
        if (isTip)
        {
            sington.ok.transform.localScale = new Vector3(1, 1, 1);
            sington.yes.transform.localScale = new Vector3(0, 0, 0);
            sington.no.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            sington.ok.transform.localScale = new Vector3(0, 0, 0);
            sington.yes.transform.localScale = new Vector3(1, 1, 1);
            sington.no.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
