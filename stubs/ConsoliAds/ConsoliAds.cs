// Stand-in for the ConsoliAds ad SDK: no ad network is reached; a rewarded video plays at once.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void HideBanner()
    {
    }

    public void LoadRewarded(int sceneIndex)
    {
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
