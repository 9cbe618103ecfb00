/*
 * On Start, hands control to the assigned SceneManage by calling StartScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSelect : GameWindowInterface
{
    public SceneManage sceneManage;
    
    void Start()
    {
        sceneManage.StartScene();

    }
}
