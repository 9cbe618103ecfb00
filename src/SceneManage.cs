using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The map picker: StartScene shows one MapViewInfo per scene record of the data, named by its
/// showName and locked while none of its levels is unlocked.
/// </summary>
public class SceneManage : MonoBehaviour
{
    public MapViewInfo[] maps = new MapViewInfo[0];
    public Sprite[] mapSprites = new Sprite[0];

    public void StartScene()
    {
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        List<GDELevelDataData> levels = Main.Sington().GetAnyData<GDELevelDataData>("LevelData");
        for (int i = 0; i < maps.Length && i < keys.Count; i++)
        {
            Dictionary<string, object> scene;
            string showName;
            GDEDataManager.Get(keys[i], out scene);
            scene.TryGetString("showName", out showName);
            bool locked = !levels.Exists(l => l.belongscene == keys[i] && l.isunlcok);
            maps[i].Show(i < mapSprites.Length ? mapSprites[i] : null, showName, locked);
        }
    }
}
