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
        Prefab("Prefabs/public/reData");
        Prefab("Prefabs/public/shopPanel");
        GameObject box = Prefab("Prefabs/public/messageBoxPanel");
        Tree(box.transform, typeof(Text), "root/gotoShop", "root/close", "root/message");
        box.AddComponent<messageBox>();

        Make("home", uiRoot, typeof(homePanel)).SetActive(false);
        GameObject go = Make("LevelPanel", uiRoot);
        go.SetActive(false);
        Tree(go.transform, typeof(Button), "root/1", "root/2", "root/3", "root/4", "root/5", "root/6", "root/7", "root/return", "root/unlock2", "root/unlock3");
        Tree(go.transform, typeof(Text), "root/tishi", "root/gold/Text", "root/unlock2/Text", "root/unlock3/Text", "root/2/lock", "root/3/lock");
        Tree(go.transform, null, "root/gold/add", "root/ClearData/1", "root/ClearData/2", "root/ClearData/3", "root/ClearData/4", "root/ClearData/5", "root/ClearData/6");
        root = go.transform.Find("root");
        foreach (Transform b in root.Find("ClearData")) b.gameObject.SetActive(false);
        panel = go.AddComponent<LevelPanel>();
        panel.unlock2_btn = root.Find("unlock2");
        panel.unlock3_btn = root.Find("unlock3");
        panel.text2 = root.Find("2/lock").GetComponent<Text>();
        panel.text3 = root.Find("3/lock").GetComponent<Text>();
        go.SetActive(true);
        Run(0.5f);
    }

    private bool Shown(string path) { return root.Find(path).gameObject.activeSelf; }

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

        Tap(root.Find("3"));
        Assert.Equal(langChange.text1(), Messages());
        Store.Instance = new PaidStore();
        GameManager.GetInstance().BuyProduct("unlock3");
        Assert.Equal("已解锁", panel.text3.text);
        Assert.False(Shown("unlock3"));
        Assert.True(Shown("ClearData/3"));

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
        Tap(root.Find("ClearData/1"));
        Assert.Equal(1, panel.reDataLevel);
        Assert.NotNull(panel.transform.Find("reData(Clone)"));

        Tap(root.Find("ClearData/4"));
        Assert.Equal("5", TextOf(root, "gold/Text"));
        Assert.False(Shown("ClearData/4"));
        Assert.False(GameManager.GetPassLevel(4));

        Tap(root.Find("ClearData/5"));
        Assert.Equal(5, GameManager.GetInstance().getGoldCount());
        Assert.True(Shown("ClearData/5"));
        Assert.NotNull(panel.transform.Find("shopPanel(Clone)"));
        Assert.Equal(otherInfo.getInfo(8), TextOf(uiRoot, "tip(Clone)/Text"));
        Run(2.1f);
        Assert.Null(uiRoot.Find("tip(Clone)"));

        Tap(root.Find("gold/add"));
        int shops = 0;
        foreach (Transform t in panel.transform) if (t.name == "shopPanel(Clone)") shops++;
        Assert.Equal(2, shops);
        panel.openmessageBox();
        messageBox box = panel.GetComponentInChildren<messageBox>();
        Assert.Equal(otherInfo.getInfo(27), TextOf(box.transform, "root/message"));

        Tap(root.Find("return"));
        Assert.False(Shown("return"));
        Run(1f);
        Assert.True(homePanel.instance.gameObject.activeSelf);
        Assert.True(panel == null);
    }
}
