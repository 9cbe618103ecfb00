using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Windows that register themselves by name; the base opens and closes by activating the object.
/// </summary>
public enum GameWindow
{
    None,
    DailyBonus,
    Shop,
    SceneSelect,
}

public class GameWindowInterface : MonoBehaviour
{
    public bool isActivate;

    static Dictionary<GameWindow, GameWindowInterface> windows = new Dictionary<GameWindow, GameWindowInterface>();

    /// <summary>
    /// The registered window, or null once it is destroyed or when none registered.
    /// </summary>
    public static GameWindowInterface GetWindow(GameWindow window)
    {
        GameWindowInterface ret;
        windows.TryGetValue(window, out ret);
        return ret != null ? ret : null;
    }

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
