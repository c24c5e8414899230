/*
 * Drives two purchase-related panels with taps, as a player would. The first test checks that
 * heyzapAd keeps the rewarded video apart from the normal video and ad. It also checks that
 * LookVedioPanel's video button records a watch in PlayerPrefs and closes the panel, and that a
 * skipped result records nothing. The second test checks that DSPanel saves the tip purchase and
 * swaps its shown group only when the store reports payment.
 */
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsAndBillingTests : GameTest
{
    private GameObject LookVedioPanel()
    {
        GameObject go = Make("LookVedioPanel", uiRoot);
        Tree(go.transform, typeof(Button), "root/LookVedio", "root/pjBtn");
        Tree(go.transform, typeof(Text), "root/LookVedio/Text", "root/pjBtn/Text", "root/close", "root/biaoti", "root/neirong1", "root/neirong2", "root/neirong3");
        go.AddComponent<LookVedioPanel>();
        return go;
    }

    [Fact]
    public void TheVideoButtonPlaysARewardedVideoAndRecordsIt()
    {
        heyzapAd ad = Make("ad", null, typeof(heyzapAd)).GetComponent<heyzapAd>();
        Run(0.1f);
        Assert.True(ad.RewardedVideoIsReady() && ad.NorVideoIsReady() && ad.AdIsReady());
        // Playing the normal video uses up the normal video and the ad, but leaves the rewarded
        // video ready for the panel.
        ad.PlayNorVideo();
        Assert.False(ad.NorVideoIsReady() || ad.AdIsReady());
        Assert.True(ad.RewardedVideoIsReady());

        GameObject panel = LookVedioPanel();
        Assert.Equal(otherInfo.getInfo(5), TextOf(panel.transform, "root/LookVedio/Text"));
        Tap(panel.transform.Find("root/LookVedio"));
        Assert.Equal(1, PlayerPrefs.GetInt("lookVedio"));
        Assert.False(ad.RewardedVideoIsReady());
        Run(0.5f);
        Assert.True(panel == null);

        // A panel built after the watch was saved starts with its video button disabled.
        panel = LookVedioPanel();
        Assert.False(panel.transform.Find("root/LookVedio").GetComponent<Button>().interactable);
        Assert.Contains("OpenURL", Output(() => Tap(panel.transform.Find("root/pjBtn"))));
        Assert.Equal(1, PlayerPrefs.GetInt("hasPJ"));
        // With the key deleted, GetInt falls back to 0, so this shows that a skipped video does
        // not record a watch.
        PlayerPrefs.DeleteKey("lookVedio");
        ad.BaseShowResult(ADShowResult.Skipped);
        Assert.Equal(0, PlayerPrefs.GetInt("lookVedio"));
    }

    [Fact]
    public void TipProductsAreBoughtOnlyWhenPaid()
    {
        MessagePrefab();
        GameObject go = Make("DSPanel", uiRoot);
        Tree(go.transform, typeof(Text), "root/close", "root/biaoti", "root/1/js", "root/2/js",
            "root/allBtn/ds1_btn/Text", "root/allBtn/ds2_btn/Text", "root/allBtn/ds3_btn/Text");
        // Only group 1 starts shown, so the swap after payment can be seen.
        go.transform.Find("root/2").gameObject.SetActive(false);
        go.AddComponent<DSPanel>();
        Transform root = go.transform.Find("root");
        Assert.Equal(otherInfo.getInfo(24), TextOf(root, "biaoti"));

        // The default Store does not pay, so this tap shows the failure dialog and leaves isDas
        // unset.
        Tap(root.Find("allBtn/ds1_btn"));
        Assert.Equal("购买失败", Messages());
        Assert.Equal(0, PlayerPrefs.GetInt("isDas"));
        Assert.True(root.Find("1").gameObject.activeSelf);

        Store.Instance = new PaidStore();
        Tap(root.Find("allBtn/ds3_btn"));
        Assert.Equal(1, PlayerPrefs.GetInt("isDas"));
        Assert.False(root.Find("1").gameObject.activeSelf);
        Assert.True(root.Find("2").gameObject.activeSelf);

        Tap(root.Find("close"));
        Run(0.5f);
        Assert.True(go == null);
    }
}
