using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// The stack of open panels, top last. Panels come from the serialized lists: widgets are
    /// panels already in the scene (shown and hidden in place), widgetPrefabs are copied under
    /// widgetRoot on each push and destroyed when popped.
    /// </summary>
    public class WidgetManager : MonoBehaviour
    {
        public List<Widget> widgets = new List<Widget>();
        public List<Widget> widgetPrefabs = new List<Widget>();
        public Transform widgetRoot;

        List<Widget> stack = new List<Widget>();
        static WidgetManager instance;

        /// <summary>
        /// The manager of the scene; an empty one is made when the scene has none.
        /// </summary>
        public static WidgetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<WidgetManager>();
                    if (instance == null)
                    {
                        instance = new GameObject("WidgetManager").AddComponent<WidgetManager>();
                    }
                }
                return instance;
            }
        }

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        void Awake()
        {
            if (instance == null || instance == this)
            {
                instance = this;
            }
            // Scene panels start hidden; only pushes show them.
            for (int i = 0; i < widgets.Count; i++)
            {
                if (widgets[i] != null && !stack.Contains(widgets[i]))
                {
                    widgets[i].SetHide();
                }
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Drops a panel that is going away, without touching the panel below it.
        /// </summary>
        public static void Forget(Widget widget)
        {
            if (instance != null)
            {
                instance.stack.Remove(widget);
            }
        }

        public void ClearNullItems()
        {
            stack.RemoveAll(w => w == null);
        }

        public Widget Push(WidgetName id, bool isPlayHideTween = true, bool lastActive = false, bool lastInteractive = false, bool firstChild = false, bool isPlayShowTween = true)
        {
            return Push(WidgetName.None, id, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween);
        }

        /// <summary>
        /// Puts the panel on top and shows it. The panel below stays shown only with lastActive and
        /// stays clickable only with lastInteractive. With a compositieId the composite panel is
        /// pushed and switched to its tab id, and the tab is returned.
        /// </summary>
        public Widget Push(WidgetName compositieId, WidgetName id, bool isPlayHideTween, bool lastActive, bool lastInteractive, bool firstChild, bool isPlayShowTween)
        {
            ClearNullItems();
            if (compositieId != WidgetName.None)
            {
                var composite = (CheckTopWidget(compositieId) ? GetTopWidget() : Push(WidgetName.None, compositieId, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween)) as CompositieWidget;
                if (composite == null)
                {
                    return null;
                }
                composite.ChangeToWidget(id, isPlayHideTween, isPlayShowTween);
                var element = composite.GetTabWidget(id);
                return element != null ? element.tabWidget : null;
            }
            if (CheckTopWidget(id))
            {
                return GetTopWidget();
            }
            Widget widget = GetWidget(id);
            if (widget != null)
            {
                // A panel is in the stack once: pushing one that is lower moves it to the top.
                stack.Remove(widget);
            }
            else
            {
                widget = MakeWidget(id);
                if (widget == null)
                {
                    Debug.LogError(gameObject.name + " -> No widget for " + id);
                    return null;
                }
            }
            var last = GetTopWidget();
            if (last != null)
            {
                last.CanvasGroup.interactable = lastInteractive;
                if (!lastActive)
                {
                    last.Hide(isPlayHideTween);
                }
            }
            if (firstChild)
            {
                widget.transform.SetAsFirstSibling();
            }
            else
            {
                widget.transform.SetAsLastSibling();
            }
            stack.Add(widget);
            widget.Show(isPlayShowTween);
            return widget;
        }

        Widget MakeWidget(WidgetName id)
        {
            for (int i = 0; i < widgets.Count; i++)
            {
                if (widgets[i] != null && widgets[i].Id == id)
                {
                    return widgets[i];
                }
            }
            for (int i = 0; i < widgetPrefabs.Count; i++)
            {
                if (widgetPrefabs[i] != null && widgetPrefabs[i].Id == id)
                {
                    var widget = Instantiate(widgetPrefabs[i]);
                    widget.transform.SetParent(widgetRoot != null ? widgetRoot : transform, false);
                    widget.Id = id;
                    widget.destroyOnHide = true;
                    return widget;
                }
            }
            return null;
        }

        public void PushWidgets(List<WidgetPushData> datas)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                datas[i].Push();
            }
        }

        /// <summary>
        /// Hides the top panel and brings back the one below.
        /// </summary>
        public Widget Pop(bool isPlayHideTween = true)
        {
            ClearNullItems();
            var top = GetTopWidget();
            if (top == null)
            {
                return null;
            }
            stack.RemoveAt(stack.Count - 1);
            top.Hide(isPlayHideTween);
            var next = GetTopWidget();
            if (next != null)
            {
                if (!next.gameObject.activeSelf || !next.CanvasGroup.blocksRaycasts)
                {
                    next.Show(isPlayHideTween);
                }
                next.CanvasGroup.interactable = true;
            }
            return top;
        }

        /// <summary>
        /// Pops the panel with that id wherever it is in the stack.
        /// </summary>
        public Widget Pop(WidgetName id, bool isPlayHideTween = true)
        {
            ClearNullItems();
            if (CheckTopWidget(id))
            {
                return Pop(isPlayHideTween);
            }
            var widget = GetWidget(id);
            if (widget != null)
            {
                stack.Remove(widget);
                widget.Hide(isPlayHideTween);
            }
            return widget;
        }

        /// <summary>
        /// The nearest-to-top panel in the stack with that id, or null.
        /// </summary>
        public Widget GetWidget(WidgetName id)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i] != null && stack[i].Id == id)
                {
                    return stack[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Depth counts from the top: 0 is the top panel, 1 the one below. Out of range gives null.
        /// </summary>
        public Widget GetWidget(int depth)
        {
            int index = stack.Count - 1 - depth;
            return index >= 0 && index < stack.Count ? stack[index] : null;
        }

        public Widget GetTopWidget()
        {
            return GetWidget(0);
        }

        public bool CheckTopWidget(WidgetName id)
        {
            var top = GetTopWidget();
            return top != null && top.Id == id;
        }
    }
}
