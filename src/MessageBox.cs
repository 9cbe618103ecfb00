using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one message box, made from the "MessageBox" resource under "FWindow" (or at the root when
/// there is none). It shows a tip (text, one button, a callback on the button) or a view of its
/// own, such as the rating view. Closing it destroys it; the next call makes a new one.
/// </summary>
public class MessageBox : MonoBehaviour
{
    private static MessageBox instance;

    public GameObject tipRoot;
    public Text tipText;
    public Text tipButtonText;
    public Transform viewRoot;

    private Action tipCallback;
    private GameObject view;

    public static MessageBox Instance()
    {
        if (instance == null)
        {
            instance = ((GameObject)Instantiate(Resources.Load("MessageBox"))).GetComponent<MessageBox>();
            instance.name = "MessageBox";
            GameObject parent = GameObject.Find("FWindow");
            if (parent != null)
            {
                instance.transform.SetParent(parent.transform, false);
            }
        }
        return instance;
    }

    public static void ShowTip(string text, string button, Action callback)
    {
        MessageBox box = Instance();
        box.SetView(null);
        box.tipCallback = callback;
        box.tipText.text = text;
        box.tipButtonText.text = button;
        box.tipRoot.SetActive(true);
    }

    /// <summary>
    /// Shows an instance of the view resource in the box in place of the tip, and returns it.
    /// </summary>
    public GameObject ShowView(string viewResource)
    {
        tipRoot.SetActive(false);
        tipCallback = null;
        SetView((GameObject)Instantiate(Resources.Load(viewResource), viewRoot, false));
        view.name = viewResource;
        return view;
    }

    /// <summary>
    /// The tip button: closes the box, then runs the tip's callback.
    /// </summary>
    public void OnTipButton()
    {
        Action callback = tipCallback;
        CloseMessageBox();
        if (callback != null)
        {
            callback();
        }
    }

    public void CloseMessageBox()
    {
        tipCallback = null;
        if (instance == this)
        {
            instance = null;
        }
        Destroy(gameObject);
    }

    private void SetView(GameObject newView)
    {
        if (view != null)
        {
            Destroy(view);
        }
        view = newView;
    }
}
