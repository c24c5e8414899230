/*
 * Builds LevelPanel as its scene holds it, along with the prefabs it loads for dialogs, tips and
 * the shop, and drives it with taps. Open seeds gold and passed levels in PlayerPrefs before the
 * panel starts. Play saves a level's items and opened cabinet through SQLManager, and Progress
 * counts them, so a reset can be checked. The tests cover texts, locks, unlocking through the
 * store, loading a level and the per-level reset buttons.
 */
using Billing;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelPanelTests : GameTest
{
    private Transform root;
    private LevelPanel panel;

    private void Open(int gold, params int[] passed)
    {
        PlayerPrefs.SetInt("goldCount", gold);
        foreach (int level in passed) PlayerPrefs.SetInt("isPassLevel" + level, 1);
        MessagePrefab();
        TextPrefabs("Prefabs/public/tip");
        Prefab("Prefabs/public/shopPanel");
        Prefab("Prefabs/public/waiting");
        GameObject box = Prefab("Prefabs/public/messageBoxPanel");
        Tree(box.transform, typeof(Text), "root/gotoShop", "root/close", "root/message");
        box.AddComponent<messageBox>();
        GameObject reset = Prefab("Prefabs/public/reData");
        Tree(reset.transform, typeof(Text), "root/ok", "root/close", "root/message");
        reset.AddComponent<reData>();

        Make("home", uiRoot, typeof(homePanel)).SetActive(false);
        GameObject go = Make("LevelPanel", uiRoot);
        // The panel is built inactive so that unlock2_btn, unlock3_btn, text2 and text3 are
        // assigned before its start-up runs on SetActive(true).
        go.SetActive(false);
        Tree(go.transform, typeof(Button), "root/1", "root/2", "root/3", "root/4", "root/5", "root/6", "root/7", "root/return", "root/unlock2", "root/unlock3");
        Tree(go.transform, typeof(Text), "root/tishi", "root/gold/Text", "root/unlock2/Text", "root/unlock3/Text", "root/2/lock", "root/3/lock");
        Tree(go.transform, null, "root/gold/add", "root/ClearData/1", "root/ClearData/2", "root/ClearData/3", "root/ClearData/4", "root/ClearData/5", "root/ClearData/6");
        root = go.transform.Find("root");
        // All reset buttons start hidden; the panel shows those of passed levels, which are
        // ClearData/1 and /4 after Open(25, 1, 4).
        foreach (Transform b in root.Find("ClearData")) b.gameObject.SetActive(false);
        panel = go.AddComponent<LevelPanel>();
        panel.unlock2_btn = root.Find("unlock2");
        panel.unlock3_btn = root.Find("unlock3");
        panel.text2 = root.Find("2/lock").GetComponent<Text>();
        panel.text3 = root.Find("3/lock").GetComponent<Text>();
        go.SetActive(true);
        // Half a second lets the panel finish opening; the first test expects root's scale to be
        // one afterwards.
        Run(0.5f);
    }

    private bool Shown(string path) { return root.Find(path).gameObject.activeSelf; }

    /// <summary>A level played as its scripts save it: two items taken, a cabinet opened.</summary>
    private static void Play(int level)
    {
        GameManager.cur_level = level;
        foreach (string item in new[] { "knife" + level, "key" + level })
        {
            SQLManager.GetInstance().AddItem(item, level);
            SQLManager.GetInstance().ChangeGetItemState(item, level, true);
        }
        SQLManager.GetInstance().ChangeOPState("cabinet", level, 0, true);
    }

    /// <summary>What is left of that play: items in the bar, items taken, the cabinet open.</summary>
    private static int Progress(int level)
    {
        SQLManager sql = SQLManager.GetInstance();
        int left = sql.GetOPState("cabinet", level, 0, false) ? 1 : 0;
        foreach (string item in new[] { "knife" + level, "key" + level })
            left += sql.GetItemCount(item) + (sql.GetGetItemState(item, level) ? 1 : 0);
        return left;
    }

    /// <summary>Taps a button of the dialog open on the panel, then lets it close.</summary>
    private void TapDialog(string dialog, string button)
    {
        Tap(panel.transform.Find(dialog + "(Clone)/root/" + button));
        Run(0.5f);
    }

    [Fact]
    public void ShowsTextsGoldAndLocksAndLoadsALevel()
    {
        Open(25, 1, 4);
        Assert.Equal(Vector3.one, root.localScale);
        Assert.Equal(otherInfo.getInfo(1), TextOf(root, "tishi"));
        Assert.Equal("25", TextOf(root, "gold/Text"));
        Assert.Equal("未解锁", panel.text2.text);
        Assert.Equal(langChange.text2(), TextOf(root, "unlock3/Text"));
        Assert.True(Shown("ClearData/1") && Shown("ClearData/4") && Shown("unlock2"));
        Assert.False(Shown("ClearData/2") || Shown("ClearData/5"));

        // Tapping locked level 3 shows the text1 message instead of loading the level.
        Tap(root.Find("3"));
        Assert.Equal(langChange.text1(), Messages());
        Tap(root.Find("unlock3"));
        Assert.Equal(3, panel.seleUnlockNumb);
        Assert.Equal(otherInfo.getInfo(27), TextOf(panel.transform, "messageBoxPanel(Clone)/root/message"));
        // With the default Store the purchase fails: a failure message is added, no waiting
        // overlay is left and level 3 stays locked.
        TapDialog("messageBoxPanel", "gotoShop");
        Assert.EndsWith("|购买失败", Messages());
        Assert.Null(uiRoot.Find("waiting(Clone)"));
        Assert.Equal("未解锁", panel.text3.text);
        // With a paying store the same steps unlock level 3, close the box, hide its unlock button
        // and show its reset button.
        Store.Instance = new PaidStore();
        Tap(root.Find("unlock3"));
        TapDialog("messageBoxPanel", "gotoShop");
        Assert.Null(panel.transform.Find("messageBoxPanel(Clone)"));
        Assert.Equal(1, GameManager.GetLevelState(3));
        Assert.Equal("已解锁", panel.text3.text);
        Assert.False(Shown("unlock3"));
        Assert.True(Shown("ClearData/3"));

        // Level 4 is passed, so tapping level 5 loads the loading scene with level 5, scene 0.
        Tap(root.Find("5"));
        Run(0.1f);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal(5, GameManager.cur_level);
        Assert.Equal(0, GameManager.cur_scene);
    }

    [Fact]
    public void ResetButtonsConfirmChargeOrSendToTheShop()
    {
        Open(25, 1, 4, 5);
        Play(1);
        Play(4);
        Play(5);
        // Level 1's reset asks first: close keeps all 5 saved entries, while ok clears them to 0
        // and hides the button.
        Tap(root.Find("ClearData/1"));
        Assert.Equal(1, panel.reDataLevel);
        Assert.Equal(otherInfo.getInfo(28), TextOf(panel.transform, "reData(Clone)/root/message"));
        TapDialog("reData", "close");
        Assert.Null(panel.transform.Find("reData(Clone)"));
        Assert.Equal(5, Progress(1));
        Tap(root.Find("ClearData/1"));
        TapDialog("reData", "ok");
        Assert.Equal(0, Progress(1));
        Assert.False(Shown("ClearData/1"));

        // Level 4's reset shows no dialog and charges 20 gold (25 down to 5), clearing level 4's
        // progress and pass while leaving level 5's untouched.
        Tap(root.Find("ClearData/4"));
        Assert.Equal("5", TextOf(root, "gold/Text"));
        Assert.False(Shown("ClearData/4"));
        Assert.False(GameManager.GetPassLevel(4));
        Assert.Equal(0, Progress(4));
        Assert.Equal(5, Progress(5));

        // With only 5 gold, level 5's reset is refused: the gold and the button stay, the shop
        // opens and a tip shows for about two seconds.
        Tap(root.Find("ClearData/5"));
        Assert.Equal(5, GameManager.GetInstance().getGoldCount());
        Assert.True(Shown("ClearData/5"));
        Assert.NotNull(panel.transform.Find("shopPanel(Clone)"));
        Assert.Equal(otherInfo.getInfo(8), TextOf(uiRoot, "tip(Clone)/Text"));
        Run(2.1f);
        Assert.Null(uiRoot.Find("tip(Clone)"));

        // gold/add opens a second shop beside the one already open.
        Tap(root.Find("gold/add"));
        int shops = 0;
        foreach (Transform t in panel.transform) if (t.name == "shopPanel(Clone)") shops++;
        Assert.Equal(2, shops);

        // return hides itself, and a second later the home panel is shown and the level panel
        // destroyed.
        Tap(root.Find("return"));
        Assert.False(Shown("return"));
        Run(1f);
        Assert.True(homePanel.instance.gameObject.activeSelf);
        Assert.True(panel == null);
    }
}
