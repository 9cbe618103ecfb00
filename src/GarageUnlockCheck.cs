/*
 * Drives the badges on a garage screen. Every freshInterval seconds it reads the player's money
 * and the garage's current car. It then shows a badge only when something that badge covers can be
 * bought. Update counts the timer down and calls FreshState, which resets the timer, so the checks
 * repeat on their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarageUnlockCheck : MonoBehaviour {
    public Garage targetGarage;

    public GameObject carUnlockAvailable;
    public GameObject paintUnlockAvailable;
    public GameObject tyreUnlockAvailable;
    public GameObject upgradeAvailable;

    public float freshLeftTime;
    public float freshInterval = 0.2f;
    public GameDataEditor.GDEUserDataData userData;
    public GameDataEditor.GDECarData preCarData;

    public int preCoinCount = -1;
    
    public void FreshState() {
        freshLeftTime = freshInterval;
        //1 刷新数据

        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        //2 解锁判断
        if (targetGarage.cars.Count > 0) {
            // With an empty car list this badge keeps whatever state it already had.
            carUnlockAvailable.SetActive(CheckBuyCar(targetGarage.cars, preCoinCount));
        }
        // The paint, tyre and upgrade badges also need the current car itself to be unlocked.
        paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list, preCoinCount) && preCarData.isunlcok);
        tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlcok);
        upgradeAvailable.SetActive(CheckUpgrade(preCarData, preCoinCount)  && preCarData.isunlcok);

    }
    public bool CheckUpgrade(GameDataEditor.GDECarData targetCar,int coinCount) {
        bool ret = false;
        //等级未满且金币足够
        if (targetCar.nowLevel != 5 && coinCount>= targetCar.upDateMoney) {
            ret = true;
        }
        return ret;
    }


    public bool CheckBuyCar(List<GameDataEditor.GDECarData> carList,int coinCount) {


        bool ret = false;
        for(int i = 0; i < carList.Count; i++) {

            // True when any locked car costs no more than the coins held. An empty list returns
            // false.
            if (carList[i].isunlcok == false && (coinCount >= carList[i].money)) {

                ret = true;
            }

        }
        return ret;
    }

    private bool CheckItemUnlock(List<GameDataEditor.GDEItemData> itemList, int coinCount) {
        bool ret = false;
        for(int i = 0; i < itemList.Count; i++) {
            if (itemList[i].isunlcok == false && (coinCount >= itemList[i].money)) {
                ret = true;
            }


        }
        return ret;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The default of 0 makes the first frame refresh. A negative value stops the checks until
        // FreshState runs again.
        if (freshLeftTime >= 0) {
            freshLeftTime -= Time.deltaTime;
            if(freshLeftTime<= 0) {
                FreshState();
            }
        }
	}
}
