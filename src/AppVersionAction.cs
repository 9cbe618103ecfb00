/*
 * Runs one-time actions tied to an app version. Each VersionAction invokes its delegate only if
 * PlayerPrefs holds no run flag for its versionName and versionCode pair, so each action runs at
 * most once per stored key. The component checks its list of actions on Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class AppVersionAction : MonoBehaviour {
    public class VersionAction
    {
        public string versionName;
        public string versionCode;
        public Action additionAction;
        public VersionAction(string versionName,string versionCode, Action additionAction)
        {
            this.versionName = versionName;
            this.versionCode = versionCode;
             this.additionAction = additionAction;
        }
        /// <summary>
        /// The key differs for each name and code pair, so changing either one makes the action run
        /// again on the next check.
        /// </summary>
        string prefsKey
        {
            get { return ("VersionAction (" + versionName + ":" + versionCode + ")"); }
        }
        public void CheckAndInvokeVersionAction()
        {
            if (PlayerPrefs.GetInt(prefsKey, 0) == 1)
            {
                Debug.Log(prefsKey + " Has Been Invoke Addition Action");
                return;
            }
            // The flag is written before the call, so an action that throws is still marked done
            // and is not retried; the exception is only logged.
            PlayerPrefs.SetInt(prefsKey, 1);
            try
            {
                Debug.Log(prefsKey + " begin Invoke Addition Action");
                additionAction.Invoke();
                Debug.Log(prefsKey + " end Invoke Addition Action");
            }
            catch (Exception e)
            {
                Debug.Log(prefsKey + " exception Invoke Addition Action : " + e.Message);                
            }
        }

        /// <summary>
        /// Checks the entries in list order; each entry decides on its own whether it has already
        /// run.
        /// </summary>
        public static void CheckAndInvoke(List<VersionAction> versionActions)
        {
            for (int i = 0; i < versionActions.Count; i++)
            {
                versionActions[i].CheckAndInvokeVersionAction();
            }
            Debug.Log("End VersionAction Checker");
        }

    }
	// Use this for initialization
    void Start()
    {
        SetVersionActions();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetVersionActions()
    {
        List<VersionAction> versionActions = new List<VersionAction>();
        VersionAction.CheckAndInvoke(versionActions);
    }


    void VersionCode_1_Action()
    {
        
    }

    void VersionCode_2_Action()
    {
        
    }
}
