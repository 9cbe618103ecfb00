// Test helper: every test starts a fresh world, as a new run of the game would: fresh scenes, empty
// PlayerPrefs in a folder of its own, and the game's and plug-ins' static state as at process start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    static Dictionary<FieldInfo, object> s_Initial;
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Restart();
    }

    /// <summary>A new process on the same data folder: objects gone, statics fresh, PlayerPrefs read back.</summary>
    protected void Restart()
    {
        EngineHost.Reset(DataFolder);
        if (s_Initial == null)
        {
            s_Initial = new Dictionary<FieldInfo, object>();
            foreach (Assembly asm in new[] { typeof(Main).Assembly, typeof(DG.Tweening.DOTween).Assembly })
                foreach (Type t in asm.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral) s_Initial[f] = f.GetValue(null);
                }
        }
        foreach (var p in s_Initial)
        {
            bool collection = p.Value is ICollection && !(p.Value is Array);
            if (p.Key.IsInitOnly) { if (collection) p.Value.GetType().GetMethod("Clear").Invoke(p.Key.GetValue(null), null); }
            else p.Key.SetValue(null, collection ? Activator.CreateInstance(p.Value.GetType()) : p.Value);
        }
    }

    public void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    protected static GameObject Ui(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }
}
