/*
 * Exercises the ad manager, the social platform manager (aliased S) and the Facebook component
 * through the Engine harness. Each test opens with Engine.Reset, and the counters it asserts on
 * IronSource.Agent, Social and FB start from that reset. Ads builds scene 0 with the player data
 * and the ad manager, registers scene 2 as the in-game scene, loads scene 0 and only then sets the
 * no-ads flag. Banner waits two seconds before reading IronSource.Agent.bannerShown, so a show or
 * hide has time to take effect. SignedIn lets two frames pass after building S so that sign-in
 * completes before anything is reported, and Logged counts the log lines that contain a text to
 * check callbacks.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using S = SocialPlatformManager;

public class AdsTests
{
    // The ads manager and the player's data come in scene 0 and are kept; scene 2 is the in-game scene.
    static ADManager Ads(bool noAds = false)
    {
        Engine.AddScene(0, () =>
        {
            new GameObject("player").AddComponent<PlayerInfo>();
            new GameObject("ads").AddComponent<ADManager>();
        });
        Engine.AddScene(2, () => new GameObject("game"));
        Engine.LoadScene(0);
        // The flag is written only after LoadScene(0) returns, so the no-ads test depends on
        // ADManager reading it when ShowBanner and ShowInterstitialAd run.
        PlayerInfo.Instance.myData.isRemoveADS = noAds;
        return ADManager.Instance;
    }

    static void Banner(bool shown)
    {
        Engine.Seconds(2);
        Assert.Equal(shown, IronSource.Agent.bannerShown);
    }

    [Fact]
    public void RewardedVideoHandsTheRewardToTheCaller()
    {
        Engine.Reset();
        bool rewarded = false;
        // ShowRewardedVideo does not run the reward callback itself; the test sees the callback
        // only after two more frames.
        Ads().ShowRewardedVideo(() => rewarded = true);
        Assert.False(rewarded);
        Engine.Frames(2);
        Assert.True(rewarded);
    }

    [Fact]
    public void BannerShowsOnlyInTheInGameSceneAfterShowBanner()
    {
        Engine.Reset();
        ADManager ads = Ads();
        // ShowBanner while still in scene 0 leaves the banner hidden; after scene 2 loads, each
        // ShowBanner and HideBanner toggles it.
        ads.ShowBanner();
        Banner(false);
        Engine.LoadScene(2);
        ads.HideBanner();
        Banner(false);
        ads.ShowBanner();
        Banner(true);
        ads.HideBanner();
        Banner(false);
        ads.ShowBanner();
        Banner(true);
        // Loading scene 0 again hides the banner even though ShowBanner was the last call, while
        // an interstitial is still counted in that scene.
        Engine.LoadScene(0);
        Banner(false);
        ads.ShowInterstitialAd();
        Assert.Equal(1, IronSource.Agent.interstitialsShown);
    }

    [Fact]
    public void NoAdsPlayerGetsNoBannerNorInterstitial()
    {
        Engine.Reset();
        ADManager ads = Ads(noAds: true);
        Engine.LoadScene(2);
        // With isRemoveADS set, neither call shows anything, even in scene 2.
        ads.ShowBanner();
        ads.ShowInterstitialAd();
        Banner(false);
        Assert.Equal(0, IronSource.Agent.interstitialsShown);
    }

    static S SignedIn()
    {
        Engine.Build(() => new GameObject("social").AddComponent<S>());
        Engine.Frames(2);
        return S.Instance;
    }

    static int Logged(string text) => Engine.Logs.Count(l => l.Contains(text));

    [Fact]
    public void SignsInAtStartAndReportsScoresToTheBestScoreBoard()
    {
        Engine.Reset();
        S social = SignedIn();
        Assert.Equal(1, Logged("Handle Authenticated Success"));
        // ScoreReport sends the value as it is, while LeaderBoardReport scales by ten to the given
        // power, so 12.34 with 2 gives 1234 and 7 with 1 gives 70, all on the best score board.
        social.ScoreReport(120);
        social.LeaderBoardReport(12.34f, 2);
        social.LeaderBoardReport(7, 1);
        Assert.Equal(new[] { (S.BEST_SCORE_LEADER_BOARD, 120L), (S.BEST_SCORE_LEADER_BOARD, 1234L), (S.BEST_SCORE_LEADER_BOARD, 70L) }, Social.scores);
        // The three success callbacks are logged only after one more frame.
        Engine.Frames(1);
        Assert.Equal(3, Logged("Leaderboard Report Success"));
        social.ShowLeaderBoard();
        Assert.Equal("leaderboard", Social.shownUI);
    }

    [Fact]
    public void ReportBeforeSignInIsAnsweredAsFailed()
    {
        Engine.Reset();
        // ScoreReport runs in the same build that adds the component, before its sign-in, so no
        // score is recorded and the failure callback is logged once.
        Engine.Build(() => new GameObject("social").AddComponent<S>().ScoreReport(5));
        Engine.Frames(2);
        Assert.Empty(Social.scores);
        Assert.Equal(1, Logged("Leaderboard Report Failed"));
    }

    [Fact]
    public void WaveAndWeaponAchievementsAreCompleted()
    {
        Engine.Reset();
        S social = SignedIn();
        // Wave 25 matches no achievement, so the five ids are the four wave clears and the
        // legendary weapon, each at progress 100.
        foreach (int wave in new[] { 10, 20, 25, 30, 40 })
            social.WaveClearAchievementCheck(wave);
        social.GetLegendaryWeapon();
        Assert.Equal(new[] { S.ACHIEVEMENT_WAVE10_CLEAR, S.ACHIEVEMENT_WAVE20_CLEAR, S.ACHIEVEMENT_WAVE30_CLEAR,
            S.ACHIEVEMENT_WAVE40_CLEAR, S.ACHIEVEMENT_LEGENDARYWEAPON }, Social.progress.Select(p => p.id));
        Assert.All(Social.progress, p => Assert.Equal(100, p.progress));
        Engine.Frames(1);
        Assert.Equal(5, Logged("HandleAchieVEmentReported Success"));
        social.ShowAchievements();
        Assert.Equal("achievements", Social.shownUI);
    }

    [Fact]
    public void FacebookIsInitialisedOnAwakeAndTimeStopsWhileItsUICoversTheGame()
    {
        Engine.Reset();
        Engine.Build(() => new GameObject("fb").AddComponent<FaceBook>());
        Engine.Frames(1);
        // One frame after Awake the SDK is initialised and activated once.
        Assert.True(FB.IsInitialized);
        Assert.Equal(1, FB.activations);
        // CoverGame(true) has the Facebook UI covering the game: the time scale drops to 0, and it
        // returns to 1 when the game is uncovered.
        FB.CoverGame(true);
        Assert.Equal(0, Time.timeScale);
        FB.CoverGame(false);
        Assert.Equal(1, Time.timeScale);
        // A second FaceBook component activates again, which raises the count to 2.
        Engine.Build(() => new GameObject("fb2").AddComponent<FaceBook>());
        Assert.Equal(2, FB.activations);
    }
}
