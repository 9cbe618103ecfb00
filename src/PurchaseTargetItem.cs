/*
 * Bills a product id through SDKManager and reacts in BuySucceeded. It reports the result, can
 * stop interstitial ads, and grants a one-time reward on the first purchase.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using UnityEngine.EventSystems;
using ExtensityMethodLibrary;

public class PurchaseTargetItem : SDKComponent
{

    public Text testInfoText;
    public string purchaseId = string.Empty;

    public bool removeAds = true;

    public UnityEvent firstPurchaseReward = new UnityEvent();

    public void OnPurchase()
    {
        // Passes itself along with the id so the manager can report the outcome back to this
        // component.
        SDKManager.Instance().BillItem(this,purchaseId);
    }

    public override void BuySucceeded()
    {
        string message = string.Concat( gameObject.name  ,"-> purchased _> Removead : " , removeAds );

        if(testInfoText != null)
        {
            testInfoText.text = message;
        }
        if(removeAds){
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        Debug.Log(message);

        // The reward and the button refresh run only when the manager's purchase total equals one.
        if(SDKManager.Instance().TotalPurchaseCount() == 1)
        {
            if(firstPurchaseReward != null)
            {
                firstPurchaseReward.Invoke();
            }
            FirstPurchaseRewardButton.CheckAllButtonState();
        }
    }
   
}
