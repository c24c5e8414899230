using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RedeemTests : GameTest
{
    private Transform OpenPanel(string code)
    {
        GameObject go = Make("jihuomaPanel", uiRoot);
        Tree(go.transform, null, "root/close", "root/ok");
        Make("InputField", go.transform.Find("root"), typeof(InputField)).GetComponent<InputField>().text = code;
        go.AddComponent<jihuomaPanel>();
        return go.transform;
    }

    private void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame(1f / 60f);
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void RedeemsACodeAgainstTheServerOnce()
    {
        string codes = Path.GetTempFileName();
        File.WriteAllLines(codes, new[] { "GOOD1", "GOOD2" });
        RedeemServer.Server server = new RedeemServer.Server(0, codes);
        server.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        try
        {
            MessagePrefab();
            Prefab("Prefabs/public/waiting");
            Transform redeemBtn = Make("jihuoma_btn", uiRoot).transform;
            Make("uiManager", null, typeof(uiManager)).GetComponent<uiManager>().jihuoma_btn = redeemBtn;

            Tap(OpenPanel("").Find("root/ok"));
            Assert.Equal("兑换码不能为空！", Messages());

            Tap(OpenPanel("NOPE").Find("root/ok"));
            WaitFor(() => Messages().Contains("|"));
            Assert.EndsWith("兑换码不存在！", Messages());

            Transform panel = OpenPanel("GOOD2");
            Tap(panel.Find("root/ok"));
            Assert.NotNull(uiRoot.Find("waiting(Clone)"));
            WaitFor(() => Messages().Split('|').Length == 3);
            Run(0.5f);
            Assert.EndsWith("兑换成功！金币+30", Messages());
            Assert.Null(uiRoot.Find("waiting(Clone)"));
            Assert.True(panel == null);
            Assert.Equal(30, GameManager.GetInstance().getGoldCount());
            Assert.Equal(1, PlayerPrefs.GetInt("useCode"));
            Assert.False(redeemBtn.gameObject.activeSelf);
            Assert.Equal(1, Played("GetGold"));

            Tap(OpenPanel("GOOD1").Find("root/ok"));
            Assert.EndsWith("您已经兑换过了！", Messages());
        }
        finally
        {
            server.Stop();
            File.Delete(codes);
        }
    }
}
