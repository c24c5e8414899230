using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using Billing;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's scene and PlayerPrefs are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh data folder and an empty scene holding the start scene's music
/// manager and Canvas_ui/Root, and builds the rest as the scene or prefab would hold it.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly Transform uiRoot;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, dataDir);
        Language("en-US");
        Host.Reset();
        ((IList)typeof(Task).GetField("tasks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        GameManager.cur_level = 1;
        GameManager.cur_scene = 0;
        Store.Instance = new Store();
        Make("addMusicManager", null, typeof(addMusicManager));
        uiRoot = Make("Root", Make("Canvas_ui", null, typeof(Canvas)).transform).transform;
    }

    public void Dispose()
    {
        Host.Reset();
        SqliteConnection.ClearAllPools();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    /// <summary>A store that answers paid: only tests set it.</summary>
    protected class PaidStore : Store
    {
        public override bool Purchase(string productId) { return true; }
    }

    protected static void Language(string culture)
    {
        CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
    }

    protected static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>Children named by paths such as "root/ok/Text", each with the given component.</summary>
    protected static void Tree(Transform parent, Type component, params string[] paths)
    {
        foreach (string path in paths)
        {
            Transform t = parent;
            foreach (string part in path.Split('/'))
                t = t.Find(part) ?? Make(part, t).transform;
            if (component != null && t.GetComponent(component) == null) t.gameObject.AddComponent(component);
        }
    }

    /// <summary>A prefab the host registers at that path; it is built out of the scene.</summary>
    protected static GameObject Prefab(string path)
    {
        GameObject go = new GameObject(Path.GetFileName(path), typeof(RectTransform));
        Host.AddAsset(path, go);
        return go;
    }

    protected static void Tap(Transform t)
    {
        ExecuteEvents.ExecuteHierarchy(t.gameObject, new PointerEventData(), ExecuteEvents.pointerClickHandler);
    }

    protected static void Run(float seconds = 1f) { Host.Run(seconds); }

    /// <summary>What the action prints: the stand-in prints the addresses it would open.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static string TextOf(Transform t, string path = null)
    {
        return (path == null ? t : t.Find(path)).GetComponent<Text>().text;
    }

    protected static int Played(string clip)
    {
        int n = 0;
        foreach (AudioClip c in audioManager.GetInstance().GetComponent<AudioSource>().played)
            if (c.name == clip) n++;
        return n;
    }

    /// <summary>Prefabs/public/messageShow as GameManager.showMessage loads it.</summary>
    protected static void MessagePrefab()
    {
        GameObject p = Prefab("Prefabs/public/messageShow");
        Tree(p.transform, typeof(Text), "root/ok/Text", "root/cancel/Text", "root/message1", "root/message");
        p.AddComponent<messageShow>();
    }

    /// <summary>The message text of each dialog shown, oldest first.</summary>
    protected string Messages()
    {
        string all = string.Empty;
        foreach (messageShow m in uiRoot.GetComponentsInChildren<messageShow>())
            all += (all.Length > 0 ? "|" : string.Empty) + TextOf(m.transform, "root/message");
        return all;
    }

    /// <summary>Prefabs with a Text child, at each path.</summary>
    protected static void TextPrefabs(params string[] paths)
    {
        foreach (string path in paths) Tree(Prefab(path).transform, typeof(Text), "Text");
    }

    /// <summary>
    /// The level scene: Canvas_scene/PanelRoot with the panels (the first one shown), the
    /// gameSceneManager with its inventory bar, and the bar's slot prefab.
    /// </summary>
    protected static Transform LevelScene(params string[] panels)
    {
        Transform panelRoot = Make("PanelRoot", Make("Canvas_scene").transform).transform;
        foreach (string name in panels) Make(name, panelRoot).SetActive(name == panels[0]);
        Prefab("Prefabs/public/item").AddComponent<Image>();
        GameObject manager = Make("gameSceneManager");
        Make("items", manager.transform);
        manager.AddComponent<gameSceneManager>();
        return panelRoot;
    }

    /// <summary>The object a solved puzzle opens, saved under a key of its own.</summary>
    protected static GameObject Follower(baseGuizi g)
    {
        GameObject next = Make(g.name + "Next", g.transform.parent);
        next.SetActive(false);
        next.AddComponent<baseGuizi>().saveOpenInfoKey = next.name;
        g.完成后要打开的OBJ = next;
        return next;
    }

    protected static bool Opened(GameObject next)
    {
        return next.activeSelf && SQLManager.GetInstance().GetOPState(next.name, GameManager.cur_level, GameManager.cur_scene, false);
    }
}
