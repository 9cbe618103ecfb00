/*
 * On start, shows the conver object when the system language is Simplified Chinese and otherwise
 * loads the "Cover" scene; the two button handlers open external web pages.
 */
using UnityEngine;

public class Suoqu : MonoBehaviour {

    public GameObject conver;
   
    // Use this for initialization
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            conver.SetActive(true);
        }
        else {
            Application.LoadLevel("Cover");
        }
    }
    public void OnGooglePlay()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=zh_CN");
    }

    public void OnZallalin() {
        Application.OpenURL("http://games-studio.example/home/");
    }

}
