/*
 * Switches between an available look and an unavailable look depending on whether a rewarded ad is
 * ready. It polls SDKManager every frame but toggles the objects only when readiness changes. A
 * click starts the ad when one is ready and otherwise fires onNoAvailable. OnRewardAdCompleted
 * refreshes the state and fires OnReward.
 */
using UnityEngine;
using UnityEngine.Events;

public class WatchAdButtonWithTwoStates : SDKComponent {
	public bool adStateFlag = false;
	public GameObject availableObject;
	public GameObject noAvailableObject;

    public string analyticsKeyWord = string.Empty;

    public bool sendAnalyticsEvnet = true;

    /// <summary>
    /// Last state applied to the objects; Update compares against it so the objects change only
    /// when readiness changes.
    /// </summary>
    public bool preAdStateFalg = true;

	public WatchAdButton onNoAvailable = new WatchAdButton();

	public WatchAdButton OnReward = new WatchAdButton();
	
	void Awake () {
        // The first look comes from the default adStateFlag before any SDK check, and only when
        // the component is enabled.
        if(this.enabled)
		    SetAdState();
	}

    void Update()
    {
        CheckVidwoAdPreloadState();
    }

    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        CheckAdState(false);
    }

    public void CheckAdState(bool ignorePreState)
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();

        if (ignorePreState || preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }
    [ContextMenu("SetAdState")]
	public void SetAdState(){
        ToggleActive(availableObject, adStateFlag);
        ToggleActive(noAvailableObject, !adStateFlag);

        preAdStateFalg = adStateFlag;
    }

	public static void ToggleActive(GameObject target, bool flag){
		// Leaves objects already in the wanted state untouched and skips unassigned ones.
		if(target != null && target.gameObject.activeSelf != flag){
			target.gameObject.SetActive(flag);
		}
	}

    public void OnClickWatchVideo()
    {
        // Uses the flag from the last poll, not a fresh SDK check.
        if (adStateFlag)
        {
            AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => {
                AnalyticsEvent.LogItemClickEvent("Watch Ad", analyticsKeyWord);
            });
            SDKManager.Instance().WatchRewardAd(this);
        }
        else if (onNoAvailable != null)
        {
            onNoAvailable.Invoke();
        }
    }

    public override void OnRewardAdCompleted()
    {
        CheckVidwoAdPreloadState();
        AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => {
            AnalyticsEvent.LogItemSuccessEvent("Watch Ad", analyticsKeyWord);
        });
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }

    [System.Serializable]
	public class WatchAdButton : UnityEvent{
    }
}
