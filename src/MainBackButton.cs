/*
 * Shows a back button and decides what a back press does, trying three actions in a fixed order:
 * restore widgets cached by WidgetPopAndCacheButton, pop the top widget from WidgetManager, or
 * load backSceneName. NeedBackButton and OnBackAction test the same three conditions in the same
 * order, so with checkifNeedItem set the button is visible only when a press would be handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBackButton : MonoBehaviour
{
    public Button backButton;
    public bool checkifNeedItem;
    public string backSceneName = "Cover";
    public float clickMinInterval = 1f;
    [ReadOnly()]
    [SerializeField]
    float lastClickTime = -1;
    public List<GameObject> conflitItems = new List<GameObject>();

    void Start()
    {
        lastClickTime = -1;
        backButton.onClick.AddListener(OnBackClick);
    }

    void Update()
    {
        if (checkifNeedItem)
        {
            bool needShowBackButton = NeedBackButton(backSceneName);
            // Scaling to zero hides the button while this GameObject stays active, so Update keeps
            // running and can show the button again later.
            transform.localScale = needShowBackButton ? Vector3.one : Vector3.zero;
            // conflitItems are active only while the back button is hidden.
            UnlockTypePanel.ToggleOjectActive(conflitItems, !needShowBackButton);
        }
    }

    void Reset()
    {
        backButton = GetComponent<Button>();
    }

    void OnDestroy()
    {
        backButton.onClick.RemoveListener(OnBackClick);
    }

    public void OnBackClick()
    {
        if (Time.realtimeSinceStartup - lastClickTime < clickMinInterval)
        {
            Debug.LogError("Ignore Double Click");
            return;
        }
        lastClickTime = Time.realtimeSinceStartup;

        OnBackAction(this, backSceneName);
    }

    public static bool NeedBackButton(string backSceneName)
    {
        bool needShowBackButton = false;
        milaTor.Widget.WidgetManager.Instance.ClearNullItems();
        if (WidgetPopAndCacheButton.CheckPushCacheWidgets())
        {
            needShowBackButton = true;
        }
        else if (milaTor.Widget.WidgetManager.Instance.nowStackSize >= 1)
        {
            needShowBackButton = true;
        }
        else if (!string.IsNullOrEmpty(backSceneName))
        {
            needShowBackButton = true;
        }

        return needShowBackButton;
    }

    public static bool OnBackAction(Component aSender, string backSceneName = "")
    {
        bool handled = false;

        if (WidgetPopAndCacheButton.CheckPushCacheWidgets())
        {
            WidgetPopAndCacheButton.PushCacheWidgets();
            handled = true;
        }
        else if (milaTor.Widget.WidgetManager.Instance.nowStackSize >= 1)
        {
            milaTor.Widget.WidgetManager.Instance.Pop();
            handled = true;
        }
        else if (!string.IsNullOrEmpty(backSceneName))
        {
            ChangeScene.StartChange(backSceneName);
            handled = true;
        }
        // Posted on every accepted press, whether or not any branch handled it.
        NotificationCenter.DefaultCenter.PostNotification(aSender, "SetAllUnchoosed");

        return handled;
    }
}
