/*
 * ClickBuy bills the key through SDKManager. On success BuySucceeded adds AddCoin to the user's
 * money, can turn off interstitial ads, and hides the SpecialPanel tween.
 */
using UnityEngine;
using System;

public class SpecialOfferButton : SDKComponent
{
    public String key;
	public int AddCoin;
	public bool removeAd = false;
    public void ClickBuy()
    {
		SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded ()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");

        if (removeAd) {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        UITween.HideTween("SpecialPanel");
    }
}
