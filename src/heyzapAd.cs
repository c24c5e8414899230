/*
 * Connects the Heyzap SDK to the ADBase interface. Start initialises the SDK, fetches a rewarded
 * and a plain video ad, and registers a listener that reports rewarded results through
 * BaseShowResult. The readiness checks and play methods each wrap one ad type's availability
 * check.
 */
using Heyzap;
using UnityEngine;

public class heyzapAd : ADBase
{
    // Use this for initialization
    void Start()
    {
        base.Start();

        HeyzapAds.SetGdprConsent(true);//如果需要兼顾欧洲，这个必须要设置，不然无法播放广告
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
        // Only the complete and incomplete states map to a result; any other state is ignored.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                BaseShowResult(ADShowResult.Finished);
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
				BaseShowResult(ADShowResult.Skipped);
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);
    }

    public override bool NorVideoIsReady()
    {
        return HZVideoAd.IsAvailable();
    }

    public override bool RewardedVideoIsReady()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    public override bool AdIsReady()
    {
        return HZVideoAd.IsAvailable();
    }

    public override void PlayRewardedVideo()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    public override void PlayNorVideo()
    {
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }
    }
}
