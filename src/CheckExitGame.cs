/*
 * Opens the exit dialog when Escape is pressed. Each frame it checks for the key, does nothing in
 * loading scenes or while the more-games promotion is showing, optionally shows an interstitial
 * ad, and then instantiates the dialog prefab once.
 */
using UnityEngine;

public class CheckExitGame : MonoBehaviour
{
    public GameObject exitGamePrefab;

    GameObject exitGameInstance;

    public bool showAdaBeforeDialog = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so a missing prefab is logged again on every frame.
        if (exitGamePrefab == null)
        {
            Debug.LogError(this.gameObject.name + " --> Null ExitGame Prefab", this.gameObject);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName.Contains("Loading"))
            {
                return;
            }

            // Only one dialog can be open at a time; the reference reads as null again once the
            // dialog object is destroyed.
            if (exitGameInstance == null)
            {
                if (PromotSystem.PromotSystemManagers.Instance().InShowingPromotMoregames)
                {
                    return;
                }

                if (showAdaBeforeDialog)
                {
                    SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
                }

                exitGameInstance = Instantiate(exitGamePrefab);
                exitGameInstance.name = "ExitGame";
            }
        }
    }
}
