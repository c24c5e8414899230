/*
 * Checks the standalone UI panels and the level-scene overlays. Each test builds objects under
 * uiRoot or a LevelScene, attaches a panel script, taps its buttons and advances time with Run. It
 * then asserts texts, positions, active flags and whether the object was destroyed. Destruction is
 * checked with == null, which Unity's overloaded equality makes true for destroyed objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PanelTests : GameTest
{
    [Fact]
    public void JSPanelPagesThroughFivePages()
    {
        GameObject go = Make("JSPanel", uiRoot);
        Tree(go.transform, typeof(Text), "root/last", "root/next", "root/close", "root/biaoti", "root/neirong");
        go.AddComponent<JSPanel>();
        Transform root = go.transform.Find("root");
        // The title comes from getInfo(11). Pages 1 to 5 show getInfo(6) to getInfo(10), so page n
        // shows getInfo(5 + n).
        Assert.Equal(otherInfo.getInfo(11), TextOf(root, "biaoti"));
        Assert.Equal(otherInfo.getInfo(6), TextOf(root, "neirong"));
        // On page 1 the last button is hidden.
        Assert.False(root.Find("last").gameObject.activeSelf);
        for (int i = 0; i < 4; i++) Tap(root.Find("next"));
        Assert.Equal(otherInfo.getInfo(10), TextOf(root, "neirong"));
        // Four taps on next reach page 5, getInfo(10), where next is hidden.
        Assert.False(root.Find("next").gameObject.activeSelf);
        // The extra tap on next at page 5 must not advance. One tap on last then lands on page 4,
        // getInfo(9), with both buttons shown.
        Tap(root.Find("next"));
        Tap(root.Find("last"));
        Assert.Equal(otherInfo.getInfo(9), TextOf(root, "neirong"));
        Assert.True(root.Find("next").gameObject.activeSelf && root.Find("last").gameObject.activeSelf);
        Tap(root.Find("close"));
        Run(0.5f);
        // Close is expected to destroy the whole panel within 0.5 s.
        Assert.True(go == null);
    }

    [Fact]
    public void SmallPanelsOpenCloseAndRemoveThemselves()
    {
        GameObject enter = Make("FristEnterPanel", uiRoot);
        Tree(enter.transform, null, "root/close");
        enter.AddComponent<FristEnterPanel>();
        Tap(enter.transform.Find("root/close"));
        GameObject pay = Make("FirstPayPanel", uiRoot, typeof(FirstPayPanel));

        GameObject china = Make("gotoChina", uiRoot);
        Tree(china.transform, typeof(Text), "root/no", "root/ok", "root/message1", "root/message");
        china.AddComponent<gotoChina>();
        // Output captures what the tap prints. ok must print GameManager.updata_apkURL, and no
        // must print "Quit".
        string printed = Output(() => Tap(china.transform.Find("root/ok")));
        Assert.Contains(GameManager.updata_apkURL, printed);
        Assert.Contains("Quit", Output(() => Tap(china.transform.Find("root/no"))));

        GameObject about = Make("about", uiRoot);
        Tree(about.transform, null, "gx/closeBtn", "about_btn");
        Transform gx = about.transform.Find("gx");
        // gx starts inactive at x = 500. about_btn is expected to slide it to x = 28 within 0.6 s,
        // and closeBtn to slide it back and deactivate it, with y kept at 3.
        gx.localPosition = new Vector3(500, 3, 0);
        gx.gameObject.SetActive(false);
        about.AddComponent<showGX>();
        Run(0.1f);
        Tap(about.transform.Find("about_btn"));
        Run(0.6f);
        Assert.Equal(new Vector3(28, 3, 0), gx.localPosition);
        Tap(gx.Find("closeBtn"));
        Run(0.6f);
        Assert.Equal(new Vector3(500, 3, 0), gx.localPosition);
        Assert.False(gx.gameObject.activeSelf);

        GameObject splash = Make("lingping", uiRoot);
        Image cover = Make("cover", splash.transform, typeof(Image)).GetComponent<Image>();
        splash.AddComponent<lingping>();
        Run(1f);
        // The cover fades; after 1 s its alpha must sit between 0.4 and 0.6.
        Assert.InRange(cover.color.a, 0.4f, 0.6f);
        Run(1.1f);
        // By about 2.1 s the splash has removed itself, and the first-enter and first-pay panels
        // are gone too.
        Assert.True(enter == null && pay == null && splash == null);
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        // The system language is set before any of these scripts are added and run.
        Language("zh-CN");
        Text text = Make("text", uiRoot, typeof(Text)).GetComponent<Text>();
        text.gameObject.AddComponent<showText>().id = 11;
        GameObject flags = Make("flags", uiRoot);
        Tree(flags.transform, null, "cn", "jp", "en", "fh");
        flags.AddComponent<langue_change>();
        GameObject phone = Make("phone", uiRoot);
        Tree(phone.transform, typeof(Text), "return", "info");
        phone.AddComponent<Event_phone>();
        Run(0.1f);
        Assert.Equal("游戏说明", text.text);
        // Under zh-CN, the cn and fh flags are expected shown and jp and en hidden.
        Assert.True(flags.transform.Find("cn").gameObject.activeSelf && flags.transform.Find("fh").gameObject.activeSelf);
        Assert.False(flags.transform.Find("jp").gameObject.activeSelf || flags.transform.Find("en").gameObject.activeSelf);
        Assert.StartsWith("我需要电脑里的一个文件", TextOf(phone.transform, "info"));

        Language("ja-JP");
        // A new flags object is built after switching to ja-JP; only its jp child is expected
        // shown.
        GameObject flags2 = Make("flags", uiRoot);
        Tree(flags2.transform, null, "cn", "jp", "en", "fh");
        flags2.AddComponent<langue_change>();
        Run(0.1f);
        Assert.True(flags2.transform.Find("jp").gameObject.activeSelf);
        Assert.False(flags2.transform.Find("cn").gameObject.activeSelf);
    }

    [Fact]
    public void AdNoticeShowsOnce()
    {
        // Registers the adTip prefab that showADTip is expected to instantiate under uiRoot.
        Prefab("Prefabs/public/adTip");
        Make("showADTip", null, typeof(showADTip));
        Run(0.1f);
        // A second showADTip must not add another notice.
        Make("showADTip", null, typeof(showADTip));
        Run(0.1f);
        Assert.Equal(1, uiRoot.childCount);
        // Unity names instances "(Clone)" after their prefab.
        Assert.Equal("adTip(Clone)", uiRoot.GetChild(0).name);
    }

    [Fact]
    public void LevelSceneOverlaysGoBackOrLeave()
    {
        Transform panelRoot = LevelScene("room", "phone", "zhi");
        Tree(panelRoot.Find("phone"), typeof(Text), "return", "info");
        panelRoot.Find("phone").gameObject.AddComponent<Event_phone>();
        Tree(panelRoot.Find("zhi"), typeof(Image), "return", "image");
        panelRoot.Find("zhi").gameObject.AddComponent<zhi1OBJCC>();
        gameSceneManager.instance.getItem(null, "L2_lianaiglzhi", false, 1);
        // Selects the item whose sprite zhi is expected to show.
        Tap(GameObject.Find("gameSceneManager/items/L2_lianaiglzhi").transform);

        gameSceneManager.instance.showPanel("phone", true, false);
        Run(0.1f);
        Assert.Equal("I need a file on the computer and send it to me via email. In return, I'll tell you the password", TextOf(panelRoot, "phone/info"));
        Tap(panelRoot.Find("phone/return"));
        Run(0.1f);
        // After return, phone is expected destroyed rather than hidden, so Find returns null, and
        // room shows again.
        Assert.Null(panelRoot.Find("phone"));
        Assert.True(panelRoot.Find("room").gameObject.activeSelf);

        gameSceneManager.instance.showPanel("zhi", false, false);
        Run(0.1f);
        // The image must hold the sprite named after the selected item with a _u suffix.
        Assert.Equal("L2_lianaiglzhi_u", panelRoot.Find("zhi/image").GetComponent<Image>().sprite.name);
        Tap(panelRoot.Find("zhi/return"));
        Assert.False(panelRoot.Find("zhi").gameObject.activeSelf);

        // toStartScene is expected to set cur_level to 122 and switch the active scene to loading.
        Make("toStartScene", null, typeof(toStartScene));
        Run(0.1f);
        Assert.Equal(122, GameManager.cur_level);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
    }
}
