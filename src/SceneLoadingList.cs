/*
 * Holds the scene names that SceneLoading passes to its dropdowns.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLoadingList : MonoBehaviour
{
    public List<string> sceneList = new List<string>();
    // Use this for initialization
    void Start()
    {

    }

}
