/*
 * Provides a scene switcher: each dropdown in changeButton is filled with the scene names from a
 * SceneLoadingList and calls LoadScene when its value changes. Loads run asynchronously whenever
 * loadingProcessInfoRoot is assigned, otherwise synchronously. While an async load is held in
 * loadingAsync, Update copies its progress into the fill image and percent text and shows the
 * root; with no async load it blanks them and hides the root. Async loads keep the new scene from
 * activating until a one-second DOTween delayed call allows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SceneLoading : MonoBehaviour
{
    public Transform loadingProcessInfoRoot;
    public Text loadingPercentText;
    public Image loadingSprite;
    /// <summary>
    /// Set by ApplicationLoadLevel and read every frame by Update; null means no async load is
    /// being shown.
    /// </summary>
    private AsyncOperation loadingAsync;
    public List<DropDownItem> changeButton = new List<DropDownItem>();

    public SceneLoadingList sceneListPrefa;

    /// <summary>
    /// Async loading is chosen only when there is a progress root to display it.
    /// </summary>
    bool asyncFlag
    {
        get
        {
            return loadingProcessInfoRoot != null;
        }
    }

    void Start()
    {
        if (sceneListPrefa != null)
        {
            for (int i = 0; i < changeButton.Count; i++)
            {
                // Each dropdown receives the scene name list and the name of the scene now loaded.
                changeButton[i].Init(sceneListPrefa.sceneList, Application.loadedLevelName);
                changeButton[i].ValueChangeEvent.AddListener(LoadScene);
            }
        }

        if (loadingSprite != null)
        {
            loadingSprite.fillAmount = 0;
        }
    }



    void Update()
    {
        if (loadingProcessInfoRoot != null)
        {
            if (loadingAsync == null)
            {
                SetFillAmount(loadingSprite, 0f);
                FillInfo(loadingPercentText, string.Empty);
                this.SetActive(loadingProcessInfoRoot, false);
            }
            else
            {
                // While allowSceneActivation is false, Unity holds progress at 0.9, so the bar and
                // text stop at "90.00%" until activation is allowed; 0.5 would show "50.00%".
                SetFillAmount(loadingSprite, loadingAsync.progress);
                FillInfo(loadingPercentText, (loadingAsync.progress * 100).ToString("f2") + "%");
                this.SetActive(loadingProcessInfoRoot, true);
            }
        }
    }



    static void FillInfo(Text text, string info)
    {
        if (text != null)
        {
            text.text = info;
        }
    }

    void SetFillAmount(Image image, float value)
    {
        if (image != null)
        {
            image.fillAmount = value;
        }
    }

    /// <summary>
    /// Reloads the current scene by name, using the same async choice as any other load.
    /// </summary>
    public void Reload() {
        ApplicationLoadLevel(Application.loadedLevelName, asyncFlag);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void LoadScene(DropDownItem evt)
    {
        LoadScene(evt.Value);
    }
    public void LoadScene(string sceneName = "")
    {


        // A null or empty name, including a call with no argument, loads build index 0.
        if (string.IsNullOrEmpty(sceneName))
        {
            ApplicationLoadLevel(0, asyncFlag);
        }
        else
        {
            ApplicationLoadLevel(sceneName, asyncFlag);
        }
    }

    public void ApplicationLoadLevel(int index, bool isAsync)
    {
        Debug.LogError("ApplicationLoadLevel -> index" + index + " -> isAsync" + isAsync + " Time " + Time.realtimeSinceStartup);
        if (isAsync)
        {
            loadingAsync = Application.LoadLevelAsync(index);
            // Activation is held back, then allowed after the one-second delayed call, so the
            // progress display stays up for about that long.
            loadingAsync.allowSceneActivation = false;
            DOVirtual.DelayedCall(1.00f, () => { loadingAsync.allowSceneActivation = true; });
        }
        else
        {
            // Clearing the operation makes Update hide the progress root.
            loadingAsync = null;
            Application.LoadLevel(index);
        }
    }
    public void ApplicationLoadLevel(string name, bool isAsync)
    {
        Debug.LogError("ApplicationLoadLevel -> name" + name + " -> isAsync" + isAsync + " Time " + Time.realtimeSinceStartup);
        if (isAsync)
        {
            loadingAsync = Application.LoadLevelAsync(name);
            loadingAsync.allowSceneActivation = false;
            DOVirtual.DelayedCall(1.00f, () => { loadingAsync.allowSceneActivation = true; });
        }
        else
        {
            loadingAsync = null;
            Application.LoadLevel(name);
        }
    }


    public void SetActive<T>(T item, bool flag) where T : Component
    {
        // Only changes state when it differs, since Update calls this every frame.
        if (item != null && item.gameObject.activeSelf != flag)
        {
            item.gameObject.SetActive(flag);
        }
    }

    public void SetActive(GameObject item, bool flag)
    {
        if (item != null && item.activeSelf != flag)
        {
            item.SetActive(flag);
        }
    }
}
