/*
 * Shop window built on GameWindowInterface. Opening it hides the child "Button" of each Coins
 * object found in the scene and records it in coinbutton. Closing it shows those buttons again and
 * empties the list. The close button and coinObject are shown only when the current scene is not
 * "Garage". Back returns to ChangeScene.lastSceneName: through the "Loading" scene for Garage,
 * through ChangeScene.StartChange otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
public class Shop : GameWindowInterface {

    public GameObject closeButton;
    public GameObject coinObject;

    /// <summary>
    /// Holds only buttons hidden by OpenWindow until CloseWindow shows them again.
    /// </summary>
    public List<GameObject> coinbutton=new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}

    public void Back()
    {
        //在游戏中打开 中断游戏
        //从车库里打开 继续车库
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName, 2);
        }
    }


    public void AddButton(GameObject obj)
    {
        coinbutton.Add(obj);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();

        // FindObjectsOfType returns only active objects, so inactive Coins keep their buttons as
        // they are.
        Coins[] coins = FindObjectsOfType<Coins>();
        for (int i = 0; i < coins.Length; i++)
        {
            if (coins[i])
            {
                Transform tra = coins[i].transform.FindChild("Button");
                if (tra)
                {
                    tra.gameObject.SetActive(false);
                    AddButton(tra.gameObject);
                }
            }

        }

        // Checks the scene as it is now; Back, by contrast, checks the last scene recorded by
        // ChangeScene.
        if (Application.loadedLevelName != "Garage")
        {
            closeButton.SetActive(true);

            if (coinObject != null)
            {
                coinObject.SetActive(true);
            }
        }
        else
        {
            closeButton.SetActive(false);

            if (coinObject != null)
            {
                coinObject.SetActive(false);
            }
        }

    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        // Takes from the front until the list is empty. A second close finds nothing to show, and
        // buttons added twice are simply shown twice.
        while (coinbutton.Count > 0)
        {
            coinbutton[0].SetActive(true);
            coinbutton.RemoveAt(0);
        }
    }


    void OnBuy1()
    {


    }


    void OnBuy2()
    {

    }


    void OnBuy3()
    {

    }


    void OnBuy4()
    {

    }

    void OnBuy5()
    {

    }



    void OnBuy6()
    {

    }

}
