/*
 * The static targetScene carries the scene name across the scene switch: LoadScene sets it, Start
 * in the loading scene loads it only when it is set, and LoadTarget clears it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LoadScene opens the loading scene, whose Loading component then loads the target scene in the
/// background and shows the progress.
/// </summary>
public class Loading : MonoBehaviour
{
    public static string targetScene;
    public Slider progressBar;
    public Text progressText;

    public static void LoadScene(string target, string loadingScene)
    {
        targetScene = target;
        if (string.IsNullOrEmpty(loadingScene))
        {
            Application.LoadLevel(target);
            return;
        }
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        if (!string.IsNullOrEmpty(targetScene))
        {
            StartCoroutine(LoadTarget());
        }
    }

    IEnumerator LoadTarget()
    {
        var async = Application.LoadLevelAsync(targetScene);
        // Cleared at once so that a Loading component in a later scene does not start this load
        // again.
        targetScene = null;
        while (!async.isDone)
        {
            ShowProgress(async.progress);
            yield return null;
        }
        // The loop ends without drawing the finished state, so the full bar is set here.
        ShowProgress(1);
    }

    void ShowProgress(float progress)
    {
        if (progressBar != null) progressBar.value = progress;
        if (progressText != null) progressText.text = Mathf.RoundToInt(progress * 100) + "%";
    }
}
