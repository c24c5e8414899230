/*
 * Abstract base for ad providers: the object whose Start ran last becomes the static instance. A
 * finished rewarded video sets the lookVedio PlayerPrefs flag to 1, and a skipped one changes
 * nothing.
 */
using UnityEngine;

public enum ADShowResult
{
    Finished,
    Skipped
}

/// <summary>
/// 广告基类，heyzapAd 由此派生。场景中的广告物体启动后成为 instance，供看视频按钮调用。
/// </summary>
public abstract class ADBase : MonoBehaviour
{
    public static ADBase instance;

    public void Start()
    {
        instance = this;
    }

    //激励视频的结果：看完记录下来，LookVedioPanel 据此禁用看视频按钮
    public void BaseShowResult(ADShowResult result)
    {
        if (result == ADShowResult.Finished)
        {
            PlayerPrefs.SetInt("lookVedio", 1);
        }
    }

    public abstract bool NorVideoIsReady();

    public abstract bool RewardedVideoIsReady();

    public abstract bool AdIsReady();

    public abstract void PlayRewardedVideo();

    public abstract void PlayNorVideo();
}
