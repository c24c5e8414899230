/*
 * Builds each dialog type as its prefab would hold it, taps its buttons and collects the callback
 * calls in one string. The two-button messageShow calls the cancel callback, and the one-button
 * form hides cancel. messageBoxHaveCB calls its callback from ok but not from close, and
 * messageBox closes with no callback, so the string ends as no|ok. Each of the five taps plays the
 * common button sound once, and every dialog is gone half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : GameTest
{
    [Fact]
    public void DialogsCallTheCallbackOfTheButtonTapped()
    {
        string called = string.Empty;
        GameObject two = Make("two", uiRoot);
        Tree(two.transform, typeof(Text), "root/ok/Text", "root/cancel/Text", "root/message1", "root/message");
        two.AddComponent<messageShow>().showMessage("Title", "Sure?", "Yes", "No", () => called += "yes", () => called += "no");
        Assert.Equal("No", TextOf(two.transform, "root/cancel/Text"));
        Assert.Equal("Title", TextOf(two.transform, "root/message1"));
        Tap(two.transform.Find("root/cancel"));

        GameObject one = Make("one", uiRoot);
        Tree(one.transform, typeof(Text), "root/ok/Text", "root/cancel/Text", "root/message1", "root/message");
        one.AddComponent<messageShow>().showMessage("Title", "Done");
        Assert.False(one.transform.Find("root/cancel").gameObject.activeSelf);
        Tap(one.transform.Find("root/ok"));

        GameObject withCb = Make("withCb", uiRoot);
        Tree(withCb.transform, typeof(Text), "root/close/Text", "root/ok", "root/message1", "root/message");
        withCb.AddComponent<messageBoxHaveCB>().showMessage("Title", "Go?", "Later", () => called += "|ok");
        Assert.Equal("Later", TextOf(withCb.transform, "root/close/Text"));
        Tap(withCb.transform.Find("root/close"));
        // The copy is made before the closed original is removed, and showMessage sets it up again
        // with a fresh callback.
        GameObject withCb2 = Object.Instantiate(withCb, uiRoot);
        withCb2.GetComponent<messageBoxHaveCB>().showMessage("Title", "Go?", "Later", () => called += "|ok");
        Tap(withCb2.transform.Find("root/ok"));

        // messageBox's gotoShop is LevelPanel's unlock: see LevelPanelTests.
        GameObject box = Make("box", uiRoot);
        Tree(box.transform, typeof(Text), "root/gotoShop", "root/close", "root/message");
        box.AddComponent<messageBox>();
        Assert.Equal(otherInfo.getInfo(27), TextOf(box.transform, "root/message"));
        Tap(box.transform.Find("root/close"));

        Assert.Equal("no|ok", called);
        Run(0.5f);
        Assert.True(two == null && one == null && withCb == null && withCb2 == null && box == null);
        Assert.Equal(5, Played("btnCommon"));
    }
}
