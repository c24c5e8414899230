// The start: the engine's part and no more. It builds the start scene in code as the scene file
// would hold it, runs the player loop, taps the level 1 button and prints what the player sees.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    private static string TextOf(Transform t) { return t.GetComponent<Text>().text; }

    public static void Main()
    {
        Transform canvas = Make("Canvas_ui", null, typeof(Canvas)).transform;
        Make("Root", canvas);
        Make("homePanel", canvas, typeof(homePanel));
        Make("addMusicManager", null, typeof(addMusicManager));
        Transform ui = Make("uiManager", null).transform;
        Transform redeem = Make("jihuoma_btn", canvas, typeof(Button)).transform;

        // The level-select panel, with the children LevelPanel.Start looks up.
        GameObject panel = Make("LevelPanel", canvas);
        panel.SetActive(false);
        Transform root = Make("root", panel.transform).transform;
        root.localScale = Vector3.zero;
        for (int i = 1; i <= 7; i++) Make(i.ToString(), root, typeof(Button));
        Make("return", root);
        Make("tishi", root, typeof(Text));
        Transform clear = Make("ClearData", root).transform;
        for (int i = 1; i <= 6; i++) Make(i.ToString(), clear).SetActive(false);
        Transform gold = Make("gold", root).transform;
        Make("add", gold);
        Make("Text", gold, typeof(Text));
        Transform unlock2 = Make("unlock2", root, typeof(Button)).transform;
        Make("Text", unlock2, typeof(Text));
        Transform unlock3 = Make("unlock3", root, typeof(Button)).transform;
        Make("Text", unlock3, typeof(Text));
        LevelPanel levelPanel = panel.AddComponent<LevelPanel>();
        levelPanel.unlock2_btn = unlock2;
        levelPanel.unlock3_btn = unlock3;
        levelPanel.text2 = Make("lock", root.Find("2"), typeof(Text)).GetComponent<Text>();
        levelPanel.text3 = Make("lock", root.Find("3"), typeof(Text)).GetComponent<Text>();
        ui.gameObject.AddComponent<uiManager>().jihuoma_btn = redeem;
        panel.SetActive(true);

        Host.Run(0.5f);
        Console.WriteLine("tip: " + TextOf(root.Find("tishi")));
        Console.WriteLine("gold: " + TextOf(gold.Find("Text")));
        Console.WriteLine("level 2: " + levelPanel.text2.text + " / " + TextOf(unlock2.Find("Text")));
        Console.WriteLine("level 3: " + levelPanel.text3.text + " / " + TextOf(unlock3.Find("Text")));

        ExecuteEvents.ExecuteHierarchy(root.Find("1").gameObject, new PointerEventData(), ExecuteEvents.pointerClickHandler);
        Host.Frame(1f / 60f);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", level " + GameManager.cur_level);
    }
}
