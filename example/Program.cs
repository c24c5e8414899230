// The start: the engine's part and no more. It builds the start scene in code as the scene file
// would hold it, runs the player loop, taps the level 1 button and prints what the player sees.
// Given a redeem code (dotnet run --project example -- CODE), the player first redeems it.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Creates a UI object with a RectTransform and attaches it under parent while keeping its
    /// local values. A null parent leaves it at the scene root. Each listed component is then added
    /// in order.
    /// </summary>
    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Expects t to carry a Text component; every caller passes an object made with typeof(Text).
    /// </summary>
    private static string TextOf(Transform t) { return t.GetComponent<Text>().text; }

    public static void Main(string[] args)
    {
        // Canvas_ui with a Root child matches the path that GameManager.uiRoot finds, so popups
        // from showMessage land under canvas.Find("Root").
        Transform canvas = Make("Canvas_ui", null, typeof(Canvas)).transform;
        Make("Root", canvas);
        Make("homePanel", canvas, typeof(homePanel));
        Make("addMusicManager", null, typeof(addMusicManager));
        Transform ui = Make("uiManager", null).transform;
        Transform redeem = Make("jihuoma_btn", canvas, typeof(Button)).transform;

        // The level-select panel, with the children LevelPanel.Start looks up.
        GameObject panel = Make("LevelPanel", canvas);
        // The panel stays inactive until it is activated below, after unlock2_btn, text2 and the
        // other fields are set, so LevelPanel's Awake and Start see a complete hierarchy.
        panel.SetActive(false);
        Transform root = Make("root", panel.transform).transform;
        root.localScale = Vector3.zero;
        // The level buttons are named 1 to 7, matching GameManager.Max_level of 7, and the tap
        // below finds level 1's button by the name "1".
        for (int i = 1; i <= 7; i++) Make(i.ToString(), root, typeof(Button));
        Make("return", root);
        Make("tishi", root, typeof(Text));
        Transform clear = Make("ClearData", root).transform;
        // The ClearData children 1 to 6 start hidden; reData hides ClearData/<level> again after a
        // level is reset.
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
        // text2 and text3 are Text objects named lock, placed under the level 2 and level 3
        // buttons.
        levelPanel.text2 = Make("lock", root.Find("2"), typeof(Text)).GetComponent<Text>();
        levelPanel.text3 = Make("lock", root.Find("3"), typeof(Text)).GetComponent<Text>();
        // The uiManager receives the redeem button, whose active state Redeem checks later.
        ui.gameObject.AddComponent<uiManager>().jihuoma_btn = redeem;
        panel.SetActive(true);

        // Advances the player loop by half a second, so the panel's start-up code has run before
        // its texts are read below.
        Host.Run(0.5f);
        Console.WriteLine("tip: " + TextOf(root.Find("tishi")));
        Console.WriteLine("gold: " + TextOf(gold.Find("Text")));
        Console.WriteLine("level 2: " + levelPanel.text2.text + " / " + TextOf(unlock2.Find("Text")));
        Console.WriteLine("level 3: " + levelPanel.text3.text + " / " + TextOf(unlock3.Find("Text")));

        // The first command-line argument, when given, is redeemed before level 1 is tapped.
        if (args.Length > 0)
        {
            Redeem(args[0], canvas.Find("Root"), redeem);
        }

        Tap(root.Find("1"));
        // One more frame passes before the active scene's name and GameManager.cur_level are
        // printed.
        Host.Frame(1f / 60f);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", level " + GameManager.cur_level);
    }

    private static void Tap(Transform t)
    {
        // ExecuteHierarchy walks up from t to the nearest object with a click handler, so a tap on
        // a child reaches its button.
        ExecuteEvents.ExecuteHierarchy(t.gameObject, new PointerEventData(), ExecuteEvents.pointerClickHandler);
    }

    /// <summary>The prefabs the redeem panel loads, then the player's taps; prints the answer and
    /// whether the redeem button is still shown. A player who redeemed before finds it hidden.</summary>
    private static void Redeem(string code, Transform uiRoot, Transform redeem)
    {
        if (redeem.gameObject.activeSelf)
        {
            RedeemNow(code, uiRoot, redeem);
        }
        Console.WriteLine("redeem button: " + (redeem.gameObject.activeSelf ? "shown" : "hidden"));
    }

    private static void RedeemNow(string code, Transform uiRoot, Transform redeem)
    {
        // Each prefab is registered under the Resources path that PanelManager.LoadOther loads:
        // jihuomaPanel for the tap, messageShow for the answer, and waiting for
        // GameManager.showWaiting.
        GameObject panel = new GameObject("jihuomaPanel", typeof(RectTransform));
        Host.AddAsset("Prefabs/public/jihuomaPanel", panel);
        Transform panelRoot = Make("root", panel.transform).transform;
        Make("close", panelRoot);
        Make("ok", panelRoot);
        Make("InputField", panelRoot, typeof(InputField));
        panel.AddComponent<jihuomaPanel>();
        GameObject message = new GameObject("messageShow", typeof(RectTransform));
        Host.AddAsset("Prefabs/public/messageShow", message);
        Transform messageRoot = Make("root", message.transform).transform;
        Make("Text", Make("ok", messageRoot).transform, typeof(Text));
        Make("Text", Make("cancel", messageRoot).transform, typeof(Text));
        Make("message1", messageRoot, typeof(Text));
        Make("message", messageRoot, typeof(Text));
        message.AddComponent<messageShow>();
        Host.AddAsset("Prefabs/public/waiting", new GameObject("waiting", typeof(RectTransform)));

        Tap(redeem);
        // Instantiate names a copy with the suffix (Clone), and that suffix is how the opened
        // panel is found under uiRoot.
        Transform opened = uiRoot.Find("jihuomaPanel(Clone)");
        opened.Find("root/InputField").GetComponent<InputField>().text = code;
        Tap(opened.Find("root/ok"));
        // Steps one frame and sleeps 5 ms per round, for at most 2000 rounds (about ten seconds of
        // sleep), until a messageShow appears under uiRoot.
        for (int i = 0; i < 2000 && uiRoot.GetComponentInChildren<messageShow>() == null; i++)
        {
            Host.Frame(1f / 60f);
            Thread.Sleep(5);
        }
        Host.Run(0.5f);
        messageShow shown = uiRoot.GetComponentInChildren<messageShow>();
        // With no messageShow after the loop, "no answer" is printed; otherwise the text of its
        // root/message.
        Console.WriteLine("redeem: " + (shown == null ? "no answer" : TextOf(shown.transform.Find("root/message"))));
        // Gold is printed again so it can be compared with the value printed before redeeming.
        Console.WriteLine("gold: " + GameManager.GetInstance().getGoldCount());
    }
}
