/*
 * Lets a single button put away the whole widget stack and bring it back later. The first press
 * pops every widget into a static list that all instances share. The next press pushes those
 * widgets back through WidgetManager and clears the list. MainBackButton calls
 * CheckPushCacheWidgets so that restoring takes priority on back.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class WidgetPopAndCacheButton : MonoBehaviour
{
    public Button button;

    static List<WidgetPushData> cacheWidgets = new List<WidgetPushData>();

    public static int cacheWidgetCount { get { return cacheWidgets.Count; } }

    public void Reset()
    {
        button = gameObject.GetComponent<Button>();
    }

    void Start()
    {
        button.onClick.AddListener(OnButtonClick);
    }

    public void OnButtonClick()
    {
        if (cacheWidgetCount == 0)
        {
            CacheWidgets();
        }
        else
        {
            CheckPushCacheWidgets(true);
        }
    }

    public static bool CheckPushCacheWidgets(bool pushCache = false)
    {
        // Restoring is possible only when something is cached and the stack is empty. This value
        // is computed before any push, so it reflects the state before the call.
        var canRestore = cacheWidgets.Count > 0 && WidgetManager.Instance.nowStackSize == 0;

        if (pushCache)
        {
            PushCacheWidgets();
        }

        return canRestore;
    }

    public static void PushCacheWidgets()
    {
        WidgetManager.Instance.PushWidgets(cacheWidgets);
        cacheWidgets.Clear();
    }

    public static void CacheWidgets()
    {
        if (cacheWidgets.Count > 0)
        {
            Debug.LogError("Already Cache widgets before, Please push it before cache widgets again");
        }

        while (WidgetManager.Instance.nowStackSize >= 1)
        {
            var topWidget = WidgetManager.Instance.GetTopWidget();
            var nextWidget = WidgetManager.Instance.GetWidget(1);
            // Records how each widget was shown: no hide tween on restore, the lower widget left
            // active, its interactivity copied from the widget beneath, and whether it was the
            // first sibling.
            var data = new WidgetPushData(topWidget.Id, isPlayHideTween: false, lastActive: true, lastInteractive: nextWidget != null ? nextWidget.CanvasGroup.interactable : false, firstChild: topWidget.transform.GetSiblingIndex() == 0);
            // Inserting at the front while popping from the top leaves the list ordered with the
            // bottom widget first.
            cacheWidgets.Insert(0, data);
            WidgetManager.Instance.Pop(false);
        }
    }
}
