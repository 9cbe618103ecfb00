/*
 * Shows a first-purchase reward button only to players who have played at least requireLevelCount
 * levels and have made no purchases. The check runs half a second after Start. The first time the
 * button is shown, firstShowAction fires, and a PlayerPrefs flag stops it from firing again.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class FirstPurchaseRewardButton : MonoBehaviour {
    public int requireLevelCount = 3;
    public UnityEvent firstShowAction = new UnityEvent();
	// Use this for initialization
	void Start ()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            CheckButtonState();            
        });
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    [ContextMenu("CheckButtonState")]
    public bool CheckButtonState()
    {
        bool stateFlag = false;
        // With requireLevelCount 3, a player with 2 played levels is hidden; with 3 or more the
        // button stays visible unless TotalPurchaseCount is non-zero.
        if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
        {
            stateFlag = false;
        }
        else
        {
            stateFlag = true;
        }
        if (stateFlag)
        {
            if (SDKManager.Instance().TotalPurchaseCount() != 0)
            {
                stateFlag = false;
            }
        }
        
        Debug.Log(GetType() .ToString()+" --> Check State : " + stateFlag);
        gameObject.SetActive(stateFlag);
        if (stateFlag)
        {
            CheckFirstShowAction();
        }
         
        return stateFlag;
    }

    public void CheckFirstShowAction()
    {
        if (PlayerPrefs.GetInt("FirstPurchaseReward" ,0) == 0)
        {
            if (firstShowAction != null)
            {
                firstShowAction.Invoke();
            }
            PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        }
    }

    public static void CheckAllButtonState()
    {
        // FindObjectsOfType returns only active objects, so buttons hidden by an earlier check are
        // not rechecked here.
        FirstPurchaseRewardButton[] allRewards = FindObjectsOfType<FirstPurchaseRewardButton>();
        for (int i = 0; i < allRewards.Length ; i++)
        {
            allRewards[i].CheckButtonState();
        }

    }
}
