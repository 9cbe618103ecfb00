/*
 * Handlers for the exit dialog's buttons: Yes quits, No destroys the dialog, and ShowMoreGame
 * opens the more-games page, naming this dialog as the source, and then destroys the dialog.
 */
using UnityEngine;
using DG.Tweening;

public class ExitGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public bool moreGamesPublisherPageFlag = false;

    public void Yes()
    {
        Application.Quit();
        Debug.Log("Application.Quit ();");

    }
    public void No()
    {
        Destroy(this.gameObject);
    }

    public void ShowMoreGame()
    {
        MoreGameButton.OpenMoreGames(moreGamesPublisherPageFlag, "ExitGameDialog");
        Destroy(this.gameObject);
    }
}
