/*
 * Hides this object at start when the level after nowlevel is already unlocked or has a Time of
 * zero or less.
 */
using UnityEngine;

public class NextLevelIsUnlock : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        CheckShow();
    }
    public void CheckShow()
    {
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok || Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Time <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
