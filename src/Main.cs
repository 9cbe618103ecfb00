/*
 * Loads the game data table once and offers lookups into it: the keys of a schema, every record of
 * a schema as a typed list, a level record by index and a cached user record. Sington() hands out
 * one shared Main, creating a persistent "Main" GameObject on first use. AddComponent runs Awake
 * at once, so the data is loaded before any lookup made through that instance.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using GameDataEditor.Examples;

public class Main : MonoBehaviour {
    bool IsInit;
    GDEUserDataData _userData;
    static Main _Sington;
    void InitData()//创建了一个直接连接固定数据的类，用来访问固定数据 
    {
        // Every lookup below reads GDEDataManager.DataDictionary, so this must run first.
        GDEDataManager.Init("gde_data");
    }
    void Awake()
    {
        InitData();
    }
    public List<T> GetAnyData<T>(string name) where T : IGDEData,new()
    {
        List<T> list = new List<T>();
        // Goes through Sington() rather than this instance; the list gets one entry per key, in
        // key order.
        List<string> keys = Sington().GetKeysBySchema(name);
        for (int i = 0; i < keys.Count; i++)
        {
            T ret;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out ret);
            list.Add(ret);
        }
        return list;
    }
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
    public List<string> GetKeysBySchema(string schemaName)//传关卡模式，获取所有的相关数据类
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out keys);
        return keys;
    }
    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        GDELevelDataData ret;
        // Records are keyed by "level" plus the index, so levelIndex 3 looks up "level3".
        GetGameDate().TryGetCustom("level" + levelIndex, out ret);
        return ret;
    }
    public GDEUserDataData GetUserData()
    {
        // Singleton pattern for loaded data to prevent constant lookups in the dictionary.
        if (_userData == null || _userData.Key == null)
        {
            // Looks up again while the cache is null or has a null Key, so a failed lookup is
            // retried on the next call.
            GetGameDate().TryGetCustom("UserData", out _userData);
        }
        return _userData;
    }
    void Update()
    {
    }
    public static Main Sington()//用来访问自己
    {
        // Awake never sets _Sington, so a Main already placed in a scene is not returned here.
        if (_Sington == null)
        {
            GameObject mainObj = new GameObject();
            mainObj.name = "Main";
            // Keeps the object and its loaded data alive across scene loads.
            DontDestroyOnLoad(mainObj);
            _Sington = mainObj.AddComponent<Main>();
            return _Sington;
        }
        else
        {
            return _Sington;
        }
    }
}
