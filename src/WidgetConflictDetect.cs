/*
 * Switches UI objects between an available layout and an unavailable layout, depending on whether
 * any widget in conflictWidgets is open. Each frame CheckState recomputes the flag and calls
 * SetState only when it differs from preStateFlag. SetState toggles the two object lists in
 * opposite directions and sets the scale and anchored position of the listed RectTransforms.
 */
using System.Collections.Generic;
using UnityEngine;
using milaTor.Widget;

public class WidgetConflictDetect : MonoBehaviour
{
    public bool stateFlag;
    public bool preStateFlag = true;
    public List<GameObject> setActiveItems = new List<GameObject>();
    public List<GameObject> setInverseActiveItems = new List<GameObject>();

    public List<RectTransform> scaleItems = new List<RectTransform>();
    public Vector3 availableStateScale = Vector3.one;
    public Vector3 unAvailableStateScale = Vector3.one;

    public List<RectTransform> positionItems = new List<RectTransform>();
    public Vector3 availableStatePosition;
    public Vector3 unAvailableStatePosition;

    public bool requireTopWidget = true;
    public List<WidgetName> conflictWidgets = new List<WidgetName>();

    void Start()
    {
        // Applies the state without updating preStateFlag. Because preStateFlag starts true, a
        // false start state is applied again on the first Update, which then records it.
        SetState(CheckAvailable());
    }

    void Update()
    {
        CheckState();
    }
    [ContextMenu("CheckState")]
    public void CheckState()
    {
        stateFlag = CheckAvailable();
        if (preStateFlag != stateFlag)
        {
            SetState();
        }
    }

    [ContextMenu("SetState")]
    public void SetState()
    {
        bool flag = stateFlag;
        preStateFlag = flag;
        SetState(flag);
    }

    public void SetState(bool flag)
    {
        UnlockTypePanel.ToggleOjectActive(setActiveItems, flag);
        UnlockTypePanel.ToggleOjectActive(setInverseActiveItems, !flag);
        SetScale(flag ? availableStateScale : unAvailableStateScale);
        SetPosition(flag ? availableStatePosition : unAvailableStatePosition);
    }

    public void SetScale(Vector3 scale)
    {
        for (int i = 0; i < scaleItems.Count; i++)
        {
            scaleItems[i].localScale = scale;
        }
    }

    public void SetPosition(Vector3 anchoredPosition3D)
    {
        for (int i = 0; i < positionItems.Count; i++)
        {
            positionItems[i].anchoredPosition3D = anchoredPosition3D;
        }
    }

    public bool CheckAvailable()
    {
        bool isConflict = CheckWidgetContainInList(conflictWidgets, requireTopWidget);
        // Example: with conflictWidgets holding A and requireTopWidget true, A open beneath
        // another widget is not a conflict, so the result is true.
        return !isConflict;
    }

    public static bool CheckWidgetContainInList(List<WidgetName> ids, bool requireTopWidget)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            if (CheckIsTargetWidgetState(ids[i], requireTopWidget))
            {
                // Stops at the first match; an empty list returns false, which leaves the state
                // available.
                return true;
            }
        }
        return false;
    }

    public static bool CheckIsTargetWidgetState(WidgetName id, bool requireTopWidget)
    {
        // With requireTopWidget false, a widget anywhere in the manager counts, not only one on
        // top.
        if (WidgetManager.Instance.CheckTopWidget(id) || (!requireTopWidget && WidgetManager.Instance.GetWidget(id) != null))
        {
            return true;
        }
        return false;
    }
}
