using System.Collections;
using UnityEngine;

/// <summary>
/// Scene changes that remember the scene they leave in lastSceneName. A delayed change waits in
/// unscaled time on an object of the current scene, so a load that happens first cancels it.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName = "";

    public static void StartChange(string sceneName, float delay = 0)
    {
        lastSceneName = Application.loadedLevelName;
        if (delay <= 0)
        {
            Application.LoadLevel(sceneName);
            return;
        }
        var runner = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        runner.StartCoroutine(runner.LoadAfter(sceneName, delay));
    }

    IEnumerator LoadAfter(string sceneName, float delay)
    {
        for (float t = 0; t < delay; t += Time.unscaledDeltaTime)
        {
            yield return null;
        }
        Application.LoadLevel(sceneName);
    }
}
