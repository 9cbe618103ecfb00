/*
 * Button that opens a widget through WidgetManager. If togglePushAndPopClick is set, it closes the
 * widget instead when pressed while that widget is already on top. The click runs after
 * actionDelayTime seconds through a DOTween delayed call. widgetStateItem is refreshed every frame
 * to show whether the widget is currently on top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class WidgetButton : MonoBehaviour
{
        public float actionDelayTime;
        public Button button;
        public ThreeStateButton widgetStateItem;

        public bool togglePushAndPopClick = true;

        public WidgetPushData widgetData = new WidgetPushData(WidgetName.DailyBonusPanel);
        public void Reset()
        {
                button = gameObject.GetComponent<Button>();
        }
        void Start()
        {
                if (button != null)
                {
                        button.onClick.AddListener(OnButtonClickWithDelay);
                }
        }

        void Update()
        {
                if (widgetStateItem != null)
                {
                        widgetStateItem.SetChoosed(CheckTopWidget(widgetData.id));
                }
        }

        public void OnButtonClickWithDelay()
        {
                DOVirtual.DelayedCall(actionDelayTime, () =>
                    {
                            OnButtonClick();
                    });
        }

        public void OnButtonClick()
        {
                // The top-widget test runs when the delayed call fires, not at the moment of the
                // press.
                if (togglePushAndPopClick && CheckTopWidget(widgetData.id))
                {
                        OnPopClick();
                }
                else
                {
                        OnPushClick();
                }
        }

        public static bool CheckTopWidget(WidgetName id)
        {
                return WidgetManager.Instance.CheckTopWidget(id);
        }

        public void OnPushClick()
        {
                widgetData.Push();
        }

        public void OnPopClick()
        {
                // Guards the pop so that an empty stack is left untouched.
                if (WidgetManager.Instance.nowStackSize >= 1)
                {
                        WidgetManager.Instance.Pop();
                }
        }
}
