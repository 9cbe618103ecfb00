/*
 * Backs demo UI buttons for scene loading, interstitial and rating pages, analytics events and
 * time-scale changes. A static count survives scene loads: Start logs it, an input field edits it,
 * TestAnalytics increments it, and ShowAd uses it to pick the interstitial type. Update moves an
 * optional dot toward the last click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SDKDemoScene : MonoBehaviour
{

    public RectTransform dot;
    public Vector3 targetPosition;
    public float speed = 30.0f;

    public InputField levelInputField;
    public Text timeScaleText;
    public InputField levelIndexInputField;

    public static int count=0;


    public string coverSceneName = string.Empty;
    public string gameScenName = string.Empty;

    void Awake()
    {
		// Shows an interstitial as soon as a scene whose name contains gameScenName loads, if this
		// component is enabled.
		if (enabled && Application.loadedLevelName.Contains(gameScenName)) {
			ShowAd();
		}

    }
    // Use this for initialization
  void Start()
    {
        Debug.Log(typeof(SDKDemoScene) + " -> Start ");
        if (dot != null)
        {
            targetPosition = dot.transform.position;
        }
        // Logs a scene-change event carrying the scene name and the shared count.
        AnalyticsEvent.LogEvent("Change Scene", Application.loadedLevelName, " Count:" , count);
	
        if(levelIndexInputField != null)
        {
            levelIndexInputField.text = count.ToString();
        }
    }
    public void LevelIndexChange()
    {
        // count changes only when the text is a number.
        int index;
        if (levelIndexInputField != null && int.TryParse(levelIndexInputField.text,out index))
        {
            count = index;
        }
    }

    public void ShowAd()
    {
        // A count of exactly 1 selects the house ad; any other count selects the regular
        // interstitial.
        SDKManager.InterstitialAdsType adType = count == 1 ? SDKManager.InterstitialAdsType.InterstitialHouseAd : SDKManager.InterstitialAdsType.InterstitialAd;
        SDKManager.Instance().ShowInterstitialAds(adType);
    }
	
    // Update is called once per frame
    void Update()
    {
        if (dot != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                targetPosition = Input.mousePosition;
            }

            // MoveTowards caps each frame's step at speed × deltaTime and stops exactly on the
            // target; at speed 30 and 60 frames per second, each step is 0.5 units.
            dot.transform.position = Vector3.MoveTowards(dot.transform.position, targetPosition, speed * Time.deltaTime);

        }
        if(timeScaleText != null)
        {
            // Shows the shared TimeManager scale, which the freeze and normal buttons set to 0 and
            // 1.
            timeScaleText.text = TimeManager.scale.ToString();
        }
    }

    public void LoadCoverScene()
    {
        Application.LoadLevel(coverSceneName);
    }
    public void LoadGameScene()
    {
        Application.LoadLevel(gameScenName);
    }
    /// <summary>
    /// The parameter shadows the gameScenName field, so this loads whatever scene name the caller
    /// passes.
    /// </summary>
    public void LoadLevel(string gameScenName)
    {
        Application.LoadLevel(gameScenName);
    }
    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void TriggerComplete()
    {
        // Reports completion for the level named in the input field and passes ShowWinmenuButton
        // as the callback.
        RatemeLevelHandler.GetInstance().CompleteLevel(levelInputField.text, ShowWinmenuButton);
    }
    public void ShowWinmenuButton(){
        Debug.Log("Show Winmenu Buttons");
        ShowMoreGames();
    }
    public void ShowRateme()
    {
        SDKManager.Instance().ShowGameRatePage();
    }
    public void ResetShowRateme()
    {
        SDKManager.Instance().ResetRateme();
    }
    public void ShowMoreGames()
    {
        // The boolean is the only difference between this call and the one in ShowPublishPage.
        SDKManager.Instance().OpenMoreGames(false, string.Empty);
    }
    public void ShowPublishPage()
    {
        SDKManager.Instance().OpenMoreGames(true, string.Empty);
    }

    public void SetTimeScaleFreeze()
    {
        TimeManager.scale = 0;
    }
    public void SetTimeScaleNormal()
    {
        TimeManager.scale = 1;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void TestAnalytics(){
        TestAnalytics(levelInputField.text);
    }
    public void TestAnalytics(string eventString)
    {
        // Increments the shared count before logging, so the event carries the new number and a
        // later ShowAd sees it.
        count++;
        AnalyticsEvent.LogEvent(eventString,Application.loadedLevelName, " Count:" , count);

    }

    [ContextMenu("DeleteAllPlayerPrefs")]
    public void DeleteAllPlayerPrefs()
    {

        // Erases every stored PlayerPrefs key for the application, not only the ones this demo
        // uses.
        PlayerPrefs.DeleteAll();

    }


    
}
