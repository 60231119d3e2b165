// The game's ad points: an interstitial at play, pause, level complete and level failed, and a
// rewarded video for skips and free cash.
public static class AddsCalling
{
    public static void Play()
    {
        AdmobScript.instance.showInterstitial();
    }

    public static void Pause()
    {
        AdmobScript.instance.showInterstitial();
    }

    public static void LevelCompleted()
    {
        AdmobScript.instance.showInterstitial();
    }

    public static void LevelFailed()
    {
        AdmobScript.instance.showInterstitial();
    }

    public static void RewardedVideo()
    {
        IronSource.Agent.showRewardedVideo();
    }
}
