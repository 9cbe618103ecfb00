using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's coins. Its child "Button" (the way to the shop) is hidden by Shop while the
/// shop is open.
/// </summary>
public class Coins : MonoBehaviour
{
    public Text text;

    void Update()
    {
        if (text != null)
        {
            text.text = Main.Sington().GetUserData().money.ToString();
        }
    }
}
