/*
 * A purchase button for a store item. SetButtonInfo stores the product key, the label and a
 * success callback, and OnRealMoneyBuy passes this component and the key to SDKManager.BillItem.
 * The BuySucceeded override runs the callback and, if isRemoveAD is set, calls
 * CloseAdMobeInterstitialAllTheTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RealMoneyBuyButton : SDKComponent
{

    public Text adStateAvailableText;
    public Action availableAction;


    public string key;

    public bool isRemoveAD = true;

    public void SetButtonInfo(string info, string key, Action succeedEvent) {
        this.key = key;
        adStateAvailableText.text = info;
        availableAction = succeedEvent;
    }

    public void OnRealMoneyBuy() {
        Debug.Log(typeof(RealMoneyBuyButton).ToString() + " On Real Money Buy : " + key);
        SDKManager.Instance().BillItem(this, key);   
    }

    public override void BuySucceeded() {

        Debug.Log(typeof(RealMoneyBuyButton).ToString() + " BuySucceeded : " + key);

        // SetButtonInfo must have stored a callback before this runs, because a null action throws
        // here.
        availableAction.Invoke();
        if (isRemoveAD) {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }


}
