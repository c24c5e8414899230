using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RedeemTests : GameTest
{
    /// <summary>A start of the game that redeems the code in the start scene, as the example does.</summary>
    private string StartAndRedeem(string code)
    {
        Host.Reset();
        return Output(() => Program.Main(new[] { code }));
    }

    [Fact]
    public void RedeemsACodeFromTheStartSceneOnce()
    {
        string codes = Path.GetTempFileName();
        File.WriteAllLines(codes, new[] { "A1", "B2" });
        RedeemServer.Server server = new RedeemServer.Server(0, codes);
        server.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        try
        {
            // A connection closed before its answer is dropped; the server goes on answering.
            new TcpClient("127.0.0.1", server.Port).Close();

            string empty = StartAndRedeem("");
            Assert.Contains("redeem: 兑换码不能为空！", empty);
            string unknown = StartAndRedeem("NOPE");
            Assert.Contains("redeem: 兑换码不存在！", unknown);
            Assert.DoesNotContain("gold: 30", empty + unknown);
            Assert.Contains("redeem button: shown", unknown);

            string redeemed = StartAndRedeem("A1");
            Assert.Contains("redeem: 兑换成功！金币+30\ngold: 30\nredeem button: hidden", redeemed.Replace("\r", ""));
            Assert.Equal(1, Played("GetGold"));

            Assert.Contains("redeem button: hidden", StartAndRedeem("B2"));
            Assert.Equal(30, GameManager.GetInstance().getGoldCount());
        }
        finally
        {
            server.Stop();
            File.Delete(codes);
        }
    }
}
