/*
 * Debug panel that shows elapsed time, prints the app's storage paths and copies listed files from
 * streaming assets into the cache directory. Messages go through AsppendInfo, which appends a
 * timestamped line to the info field, or logs an error when no field is set. TryToCacheItem starts
 * WriteItemToCache as a coroutine. The coroutine loads each file with WWW, one at a time, and
 * passes its bytes to the PromotSystem cache.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class LogApplicationPath : MonoBehaviour
{
    public Text timeText;

    public InputField infoText;

    /// <summary>
    /// Composite format whose {0} receives the seconds since startup; the default shows the bare
    /// number.
    /// </summary>
    public string timeFormat = "{0}";

    /// <summary>
    /// Paths relative to the streaming assets folder.
    /// </summary>
    public List<string> ItemPaths = new List<string>();

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (timeText != null)
        {
            timeText.text = string.Format(timeFormat, Time.realtimeSinceStartup);
        }
    }

    public void OpenCacheFolder()
    {
        Application.OpenURL(LogApplicationPath.CachesDir);
    }

    public void TryToCacheItem()
    {
        StartCoroutine(WriteItemToCache(ItemPaths));
    }

    public static string CachesDir { get { return PromotSystem.PromotCache.CachesDir; } }

    /// <summary>
    /// 复制外部文件到Caches目录
    /// </summary>
    /// <param name="ItemPaths">相对路径</param>
    public IEnumerator WriteItemToCache(List<string> ItemPaths)
    {
        AsppendInfo("Start ToCache Item Count:" + ItemPaths.Count);
        for (int i = 0; i < ItemPaths.Count; i++)
        {
            string fileName = ItemPaths[i];
            AsppendInfo("WriteItemToCache:  " + fileName);

            string sPath = Application.streamingAssetsPath + "/" + fileName;

            if(Application.isEditor)
            {
                sPath = "file://" + sPath;
            }
            AsppendInfo("WriteItemToCache:  " + sPath);

            WWW www = new WWW(sPath);

            // Polls once per frame until the download finishes, so the files are read one after
            // another.
            while (!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            try
            {
                if (!string.IsNullOrEmpty(www.error))
                {
                    AsppendInfo("www.error:     " + www.error);

                }
                else
                {
                    // When the cache directory lies within the streaming assets path, the file is
                    // not written again.
                    if(CachesDir.Contains(Application.streamingAssetsPath))
                    {
                        AsppendInfo("Ignore Same streamingAssetsPath:");
                    }
                    else
                    {
                        string targetPath = SaveFileToCachesDir(fileName, www.bytes);

                        AsppendInfo("Write ToCache File :" + targetPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // A save failure is logged, and the loop moves on to the next file.
                AsppendInfo("Write ToCache File Error:" + ex.Message);
            }
            // Disposed for each file, whether the load succeeded or failed.
            www.Dispose();

            yield return new WaitForEndOfFrame();
        }

        AsppendInfo("End ToCache Item Count:" + ItemPaths.Count);
        yield return new WaitForEndOfFrame();
    }

    private static string SaveFileToCachesDir(string fileName, byte[] data)
    {
        return PromotSystem.PromotCache.SaveFileToCachesDir(fileName, data, false);
    }

    #region Info

    public void LogApplicationPathInfo()
    {
        // Clears earlier output so that only the path list is shown.
        if (infoText)
        {
            infoText.text = string.Empty;
        }

        AsppendInfo(" Caculate CachesDir:             " + CachesDir);

        AsppendInfo(" Application.dataPath:           " + Application.dataPath);
        AsppendInfo(" Application.temporaryCachePath: " + Application.temporaryCachePath);
        AsppendInfo(" Application.persistentDataPath: " + Application.persistentDataPath);
        AsppendInfo(" Application.streamingAssetsPath:" + Application.streamingAssetsPath);
    }

    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Quit()
    {
        if(Application.isEditor)
        {
            return;
        }
        Application.Quit();
    }

    #endregion

    #region Log Message
    public void AsppendInfo(string info)
    {

        // Every message ends with the seconds since startup.
        info += " ->Time  " + Time.realtimeSinceStartup;

        if (infoText != null)
        {
            infoText.text += "\n" + info;
        }
        else
        {
            Debug.LogError(info);
        }
    }

    #endregion
}
