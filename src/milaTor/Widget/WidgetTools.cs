/*
 * Provides tabbed widget containers and the push description used across the UI. CompositieWidget
 * pairs each tab button with a child widget and an id, hides all of them on first use, and
 * switches tabs by hiding the current pair and showing the requested one. WidgetPushData holds the
 * options passed to WidgetManager.Push; it is set either in the inspector or in code when the
 * stack is cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using milaTor.Widget;
using DG.Tweening;

namespace milaTor.Widget
{
    [RequireComponent(typeof(CanvasGroup))]
    public class CompositieWidget : Widget
    {
        [Serializable]
        public class TabWidgetElement
        {
            public ThreeStateButton tabButton;
            public Widget tabWidget;
            public WidgetName id = WidgetName.None;
        }

        public bool hasInited;
        public List<TabWidgetElement> tabWidgets = new List<TabWidgetElement>();
        public List<Widget> autoUpdateWidgets = new List<Widget>();

        public TabWidgetElement currentElement;

        void Start()
        {

        }

        void Update()
        {
            UpdateWidget();
        }

        public override void UpdateWidget()
        {
            base.UpdateWidget();
            // Null entries are skipped, so a destroyed widget in the list does not stop the loop.
            for (int i = 0; i < autoUpdateWidgets.Count; i++)
            {
                if (autoUpdateWidgets[i] != null)
                {
                    autoUpdateWidgets[i].UpdateWidget();
                }
            }
        }

        [ContextMenu("SortTabWidgets")]
        public void SortTabWidgets()
        {
            // Orders tabs by their buttons' hierarchy position, so the search in
            // ChangeToTopAavaiableWidget follows the on-screen button order.
            tabWidgets.Sort((TabWidgetElement a, TabWidgetElement b) => 
                {
                    return a.tabButton.transform.GetSiblingIndex() - b.tabButton.transform.GetSiblingIndex();
                });
        }

        public void ToggleTabWidget(Widget tabWidget, bool flag)
        {
            CheckInitTabWidgets();
            var element = GetTabWidget(tabWidget.Id);
            if (element.tabButton.gameObject.activeSelf != flag)
            {
                element.tabButton.gameObject.SetActive(flag);
            }
            // Hiding the tab currently shown switches to the first tab whose button is still
            // active; if no button is active, the current widget stays as it is.
            if (currentElement.tabWidget == tabWidget && !flag)
            {
                ChangeToTopAavaiableWidget();
            }
        }

        public void ChangeToTopAavaiableWidget()
        {
            for (int i = 0; i < tabWidgets.Count; i++)
            {
                if (tabWidgets[i].tabButton.gameObject.activeSelf)
                {
                    ChangeToWidget(tabWidgets[i].id, true, true);
                    return;
                }
            }
        }

        public void CheckInitTabWidgets()
        {
            // Runs once per instance. ToggleTabWidget and ChangeToWidget call it first, so every
            // tab starts hidden and unchosen, with its Id copied from the element.
            if (hasInited)
            {
                return;
            }
            hasInited = true;
            for (int i = 0; i < tabWidgets.Count; i++)
            {
                tabWidgets[i].tabWidget.Id = tabWidgets[i].id;
                tabWidgets[i].tabWidget.SetHide();
                tabWidgets[i].tabButton.SetChoosed(false);
            }
        }

        public void ChangeToWidget(WidgetName id, bool isPlayHideTween, bool isPlayShowTween)
        {
            CheckInitTabWidgets();
            // Requesting the tab already shown does nothing, so its show tween does not replay.
            if (currentElement.tabWidget != null && currentElement.id == id)
            {
                return;
            }
            var element = GetTabWidget(id);
            if (element == null)
            {
                Debug.LogError(gameObject.name + " -> Didn't contain target widget :" + id + " -> " + Time.time, gameObject);
                return;
            }
            ChangeToWidget(currentElement, element, isPlayHideTween, isPlayShowTween);
        }

        void ChangeToWidget(TabWidgetElement preElement, TabWidgetElement nextElement, bool isPlayHideTween, bool isPlayShowTween)
        {
            if (preElement != null && preElement.tabWidget != null)
            {
                preElement.tabWidget.Hide(isPlayHideTween);
                preElement.tabButton.SetChoosed(false);
            }
            nextElement.tabButton.SetChoosed(true);
            // Moving the widget to the last sibling draws it above the other tabs.
            nextElement.tabWidget.transform.SetAsLastSibling();
            nextElement.tabWidget.Show(isPlayShowTween);
            currentElement = nextElement;
        }

        public TabWidgetElement GetTabWidget(WidgetName id)
        {
            for (int i = 0; i < tabWidgets.Count; i++)
            {
                if (tabWidgets[i].id == id)
                {
                    return tabWidgets[i];
                }
            }
            // Returns the first element with a matching id, or null when none matches.
            return null;
        }
    }

    /// <summary>
    /// A concrete UnityEvent subclass marked Serializable, so fields of this type can be edited in
    /// the inspector.
    /// </summary>
    [Serializable]
    public class WidgetEvent : UnityEngine.Events.UnityEvent
    {

    }

    [Serializable]
    public class WidgetPushData
    {
        public WidgetName id;
        public WidgetName compositieId = WidgetName.None;
        public bool isPlayHideTween = true;
        public bool lastActive;
        public bool lastInteractive;
        public bool firstChild;
        public bool isPlayShowTween = true;
        public WidgetPushData widgetData;

        /// <summary>
        /// The defaults describe a normal open of DailyBonusPanel with both tweens played;
        /// compositieId stays None unless it is set afterwards.
        /// </summary>
        public WidgetPushData(WidgetName id = WidgetName.DailyBonusPanel, bool isPlayHideTween = true, bool lastActive = false, bool lastInteractive = false, bool firstChild = false, bool isPlayShowTween = true)
        {
            this.id = id;
            this.isPlayHideTween = isPlayHideTween;
            this.lastActive = lastActive;
            this.lastInteractive = lastInteractive;
            this.firstChild = firstChild;
            this.isPlayShowTween = isPlayShowTween;
        }

        public Widget Push()
        {
            return WidgetManager.Instance.Push(compositieId, id, isPlayHideTween, lastActive, lastInteractive, firstChild, isPlayShowTween);
        }

        public override string ToString()
        {
            // Lists compositieId before id, then the flags from isPlayHideTween through
            // firstChild.
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", compositieId, id, isPlayHideTween, lastActive, lastInteractive, firstChild);
        }
    }
}
