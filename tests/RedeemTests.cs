/*
 * Checks code redemption against a local redeem server on a loopback port that the test reaches
 * through the http_proxy environment variable. It first taps the panel's ok button while nothing
 * listens on that port, then starts the server with a temporary file of codes and taps again.
 * After that it starts the game with one code at a time through Program.Main and checks the
 * printed output and the gold count. The finally block stops the server and deletes the file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RedeemTests : GameTest
{
    /// <summary>A start of the game that redeems the code in the start scene, as the example does.</summary>
    private string StartAndRedeem(string code)
    {
        // The host is reset before each start, and the returned string is what Output captured
        // while Main ran with the code as its only argument.
        Host.Reset();
        return Output(() => Program.Main(new[] { code }));
    }

    private static void Frame()
    {
        Host.Frame(1f / 60f);
        // The sleep gives the request real time between frames; the loops below allow up to 200
        // frames, so at least a second of sleep.
        Thread.Sleep(5);
    }

    [Fact]
    public void RedeemsACodeFromTheStartSceneOnce()
    {
        string codes = Path.GetTempFileName();
        File.WriteAllLines(codes, new[] { "A1", "B2" });
        // Port 0 lets the system pick a free port; the listener is stopped at once so the server
        // can take the same port later.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        RedeemServer.Server server = null;
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        try
        {
            // While the server is down the request fails: the waiting panel goes, and ok sends again.
            Prefab("Prefabs/public/waiting");
            MessagePrefab();
            GameObject panel = Make("jihuomaPanel", uiRoot);
            Tree(panel.transform, typeof(InputField), "root/InputField");
            Tree(panel.transform, null, "root/close", "root/ok");
            panel.AddComponent<jihuomaPanel>().transform.Find("root/InputField").GetComponent<InputField>().text = "NOPE";
            Tap(panel.transform.Find("root/ok"));
            // Stops as soon as the waiting panel is gone or after 200 frames; the assert then
            // requires that it went.
            for (int i = 0; i < 200 && uiRoot.Find("waiting(Clone)") != null; i++) Frame();
            Assert.Null(uiRoot.Find("waiting(Clone)"));
            server = new RedeemServer.Server(port, codes);
            server.Start();
            Tap(panel.transform.Find("root/ok"));
            for (int i = 0; i < 200 && Messages() == ""; i++) Frame();
            Assert.Equal("兑换码不存在！", Messages());

            // A connection closed before its answer is dropped; the server goes on answering.
            new TcpClient("127.0.0.1", server.Port).Close();

            // Starts are run in this order: empty, unknown, A1, then B2; after A1 the gold is 30,
            // and B2 still leaves it at 30.
            string empty = StartAndRedeem("");
            Assert.Contains("redeem: 兑换码不能为空！", empty);
            string unknown = StartAndRedeem("NOPE");
            Assert.Contains("redeem: 兑换码不存在！", unknown);
            Assert.DoesNotContain("gold: 30", empty + unknown);
            Assert.Contains("redeem button: shown", unknown);

            string redeemed = StartAndRedeem("A1");
            // The carriage returns are removed so that Windows line endings match the "\n" in the
            // expected text.
            Assert.Contains("redeem: 兑换成功！金币+30\ngold: 30\nredeem button: hidden", redeemed.Replace("\r", ""));
            Assert.Equal(1, Played("GetGold"));

            Assert.Contains("redeem button: hidden", StartAndRedeem("B2"));
            Assert.Equal(30, GameManager.GetInstance().getGoldCount());
        }
        finally
        {
            // The server is still null if the test failed before it was created.
            server?.Stop();
            File.Delete(codes);
        }
    }
}
