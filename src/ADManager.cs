/*
 * Runs ads for the game from one object that persists across scenes. Awake keeps the first
 * instance, adds a tracker component and records the build index of each scene that loads. Start
 * opens an analytics session and then starts a banner loop. Every 1.5 seconds the loop compares
 * the requested banner visibility and the current scene with the banner's recorded state. It loads
 * a bottom banner only in the in-game scene and destroys it anywhere else. Interstitials go
 * through IronSource and rewarded videos through the ad union SDK and its callback holder.
 */
using AdUnion;
using Percent.Event;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself, so callers reach the
    /// surviving object through this field.
    /// </summary>
    public static ADManager Instance;    

    /// <summary>
    /// Records what has actually been requested from IronSource, while isShowBanner holds what
    /// callers want; the loop makes the two agree.
    /// </summary>
    private enum BannerState
    {
        SHOW, HIDE
    }
    /// <summary>
    /// Written by ShowBanner and HideBanner but acted on only at the loop's next tick, up to 1.5
    /// seconds later.
    /// </summary>
    private bool isShowBanner = false;

    private PercentTracker tracker;

    //安卓广告ID
    private const string AndroidID = "ANDROID_APP_KEY_PLACEHOLDER";

    //IOS广告ID
    private const string IosID = "IOS_APP_KEY_PLACEHOLDER";

    [SerializeField]
    private GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// The one build index where a banner may appear; in every other scene the loop removes it.
    /// </summary>
    private int inGameSceneIndex = 2;
    /// <summary>
    /// Stays -1 until OnLevelWasLoaded_V_5_4_0 records a build index, and -1 never matches
    /// inGameSceneIndex.
    /// </summary>
    private int currentSceneIndex = -1;
    private ADManager.BannerState bannerState = ADManager.BannerState.HIDE;

    private UnityEvent onReward = new UnityEvent();
    private bool isRewardVideoEnd = false;
    private bool isRewardVideoClose = false;
    /// <summary>
    /// Polled each frame by WaitRewardSuccess, which clears it after paying out, so one success
    /// grants one reward.
    /// </summary>
    private bool rewardVideoSuccess = false;
    private float prevBgmVolume = 1;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            tracker = gameObject.AddComponent<PercentTracker>();
            // Only the kept instance subscribes, so destroyed duplicates leave no scene handlers
            // behind.
            SceneManager.sceneLoaded += OnLevelWasLoaded_V_5_4_0;
        }
        else
        {
            // Removes the whole duplicate GameObject, including any other components on it.
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // The serialized reference is optional; when it is unassigned, analytics is skipped and
        // ads still start.
        if (googleAnalytics)
            googleAnalytics.StartSession();

        InitAD();
    }

    public void InitAD()
    {
        startBannerCoroutine();
    }

    private void InitBanner()
    {
    }

    private void InitInterstitial()
    {
    }

    private void InitRewardedVideo()
    {
    }

    public void ShowInterstitialAd()
    {
        if (!IsNoAds())
            IronSource.Agent.showInterstitial();
    }

    private void startBannerCoroutine()
    {
        StartCoroutine(setStatusOfBanner());
    }

    /// <summary>
    /// Reconciles the banner with the scene and the requested visibility, one check per tick, for
    /// as long as this object lives.
    /// </summary>
    private IEnumerator setStatusOfBanner()
    {
        // Checked once at start: if remove-ads is already set, no loop runs, and a value set later
        // does not stop a loop that is running.
        if (IsNoAds() == true)
            yield break;

        // The same WaitForSeconds instance is reused on every tick.
        WaitForSeconds wait = new WaitForSeconds(1.5f);

        while (true)
        {
            Debug.Log("banner routine");
            // Example: in scene 2 with isShowBanner true and state HIDE, the banner loads and the
            // state becomes SHOW; later ticks do nothing until HideBanner is called, after which
            // it is destroyed and the state returns to HIDE.
            if (currentSceneIndex.Equals(inGameSceneIndex))
            {
                if (isShowBanner && bannerState.Equals(BannerState.HIDE))
                {
                    IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
                    bannerState = BannerState.SHOW;
                    Debug.Log("banner show");
                }
                else if (isShowBanner == false && bannerState.Equals(BannerState.SHOW))
                {
                    IronSource.Agent.destroyBanner();
                    bannerState = BannerState.HIDE;
                    Debug.Log("banner hide");
                }
            }
            else
            {
                // Leaving the in-game scene removes the banner whatever isShowBanner says; if the
                // flag is still true on return, the next tick loads it again.
                if (bannerState.Equals(BannerState.SHOW))
                {
                    IronSource.Agent.destroyBanner();
                    bannerState = BannerState.HIDE;
                    Debug.Log("banner hide");

                }
            }

            yield return wait;
        }
    }

    public void ShowBanner()
    {
        isShowBanner = true;
    }

    public void HideBanner()
    {
        isShowBanner = false;
    }

    void OnLevelWasLoaded_V_5_4_0(Scene scene, LoadSceneMode mode)
    {
        // Build index follows the order in Build Settings and is compared with inGameSceneIndex by
        // the loop.
        currentSceneIndex = scene.buildIndex;
    }

    //用于激励视频
    public void ShowRewardedVideo(Action onReward)
    {
        UnityEngine.Debug.Log("+++ Admanager.ShowRewardedVideo()");
        // Unlike the interstitial path, this does not check IsNoAds before requesting the video.
        Adunion4Unity.Instance.ShowVideoAd("14");
        // The callback is handed to AdVedioCallBack right after the show request; that holder
        // decides when onReward runs.
        AdVedioCallBack.Instance.SetCallback(onReward);
    }

    //是否免广告
    public bool IsNoAds()
    {
        // Requires PlayerInfo.Instance and its data to exist whenever an ad path or the banner
        // loop asks.
        return PlayerInfo.Instance.myData.isRemoveADS;
    }

    //当插屏广告未能加载时发生
    private void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }

    //当插屏广告显示成功时发生
    private void InterstitialAdShowSucceededEvent()
    {
    }

    //当插屏广告显示失败时发生
    private void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log(error);
    }

    //当插屏广告被点击时发生
    private void InterstitialAdClickedEvent()
    {

    }

    //当插页广告关闭时发生
    private void InterstitialAdClosedEvent()
    {

    }

    //当插屏广告出现时发生
    private void InterstitialAdReadyEvent()
    {

    }

    //当插屏广告打开时发生
    private void InterstitialAdOpenedEvent()
    {

    }

    //当Banner广告出现时发生
    private void BannerAdLoadedEvent()
    {

    }

    //当Banner广告未能加载时发生
    private void BannerAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log(error);
    }

    //当Banner广告被点击时发生
    private void BannerAdClickedEvent()
    {

    }

    //当Banner广告屏幕呈现时发生
    private void BannerAdScreenPresentedEvent()
    {

    }

    //当Banner广告屏幕被解雇时发生
    private void BannerAdScreenDismissedEvent()
    {

    }

    //当用户被带出应用程序时发生Banner广告
    private void BannerAdLeftApplicationEvent()
    {

    }

    //当用户完成观看视频时发生
    private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {

    }

    //当激励广告打开时发生
    private void RewardedVideoAdOpenedEvent()
    {

    }

    //当激励广告被关闭时发生
    private void RewardedVideoAdClosedEvent()
    {

    }

    /// <summary>
    /// Waits up to six seconds for rewardVideoSuccess; on success it lowers music volume, fires
    /// onReward and reports the reward to the tracker.
    /// </summary>
    private IEnumerator WaitRewardSuccess()
    {
        // Time is summed from Time.deltaTime, so while Time.timeScale is 0 the timeout does not
        // advance.
        float totaltime = 0;
        while (true)
        {
            totaltime += Time.deltaTime;
            // Ends with no reward and leaves rewardVideoSuccess as it was.
            if (totaltime >= 6)
                yield break;

            if (rewardVideoSuccess == true)
                break;

            yield return null;
        }

        BGMManager.Instance.masterVolume = 0.2f;

        onReward.Invoke();
        tracker.triggerSeeAdsReward();
        // Reset after the payout so the next wait starts false.
        rewardVideoSuccess = false;
    }

    //激励广告视频可用性发生变化时发生;
    //如果广告有视频可用，可用等于真;
    //如果没有可用的广告视频，可用等于假;
    private void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("RewardedVideoAvailabilityChangedEvent: " + available);
    }

    //用户开始观看视频（玩家耗尽硬币/游戏中弹出的退出弹窗）
    private void RewardedVideoAdStartedEvent()
    {
        Debug.Log("RewardedVideoAdStartedEvent");
    }

    //用户完成视频（玩家耗尽硬币/游戏中的退出对话框）
    private void RewardedVideoAdEndedEvent()
    {

    }

    //当激励视频展示失败时发生
    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {

    }

    void OnApplicationPause(bool isPaused)
    {
    }
}
