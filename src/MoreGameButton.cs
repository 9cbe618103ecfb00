using UnityEngine;

public class MoreGameButton : MonoBehaviour
{
    /// <summary>
    /// Hands on to SDKManager: the publisher page when publisherPageFlag is set, else the promo game list.
    /// </summary>
    public static void OpenMoreGames(bool publisherPageFlag, string keyWord)
    {
        SDKManager.Instance().OpenMoreGames(publisherPageFlag, keyWord);
    }
}
