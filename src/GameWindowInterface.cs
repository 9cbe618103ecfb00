using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Windows that register themselves by name; the base opens and closes by activating the object.
/// </summary>
public enum GameWindow
{
    DailyBonus,
}

public class GameWindowInterface : MonoBehaviour
{
    public bool isActivate;

    static Dictionary<GameWindow, GameWindowInterface> windows = new Dictionary<GameWindow, GameWindowInterface>();

    public void RegiseWindow(GameWindow window, GameWindowInterface target)
    {
        windows[window] = target;
    }

    public virtual void OpenWindow()
    {
        isActivate = true;
        gameObject.SetActive(true);
    }

    public virtual void CloseWindow()
    {
        isActivate = false;
        gameObject.SetActive(false);
    }
}
