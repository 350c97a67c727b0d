/*
 * Runs the game's ads: Unity Ads rewarded videos for extra HP, the ad gift box, continuing a run
 * and extra rewards, plus an AdMob bottom banner and interstitials. Start draws a countdown,
 * subscribes to the character-select and game-over events, initializes Unity Ads, creates and
 * loads the banner and first interstitial, and only then sets isReady. Each game over lowers the
 * countdown; the character select after it reaches zero shows an interstitial and redraws it.
 * Rewarded results come back through per-ad callbacks that either grant a reward after a short
 * delay or show a notice.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System.Collections;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance { get; set; }
    /// <summary>
    /// True once Start has created the ad objects and issued load requests; it does not mean any ad
    /// has finished loading.
    /// </summary>
    public static bool isReady = false;

    [Header("Unity Ads")]
    [SerializeField]
    private string unityAdsAndroidGameId;
    [SerializeField]
    private string unityAdsIosGameId;
    [SerializeField]
    private string rewardedVideoPlacementId;
    [SerializeField]
    private string skipVideoPlacementId;

    [Header("Google Admob")]
    [SerializeField]
    private string android_interstitial_id;
    [SerializeField]
    private string ios_interstitial_id;
    [SerializeField]
    private string android_banner_id;
    [SerializeField]
    private string ios_banner_id;

    private BannerView bannerView;
    private InterstitialAd interstitialAd;

    private int interstitialWatchGameCount;
    [SerializeField]
    private Vector2 interstitialWatchGameCountMinMax = new Vector2(4, 7);
    
    private void Awake()
    {
        instance = this;
    }
    
    private void Start()
    {
        // Drawn before any event can fire, so even the first interstitial waits a random number of
        // games.
        interstitialWatchGameCount = Utility.GetRandomRangeInt((int)interstitialWatchGameCountMinMax.x, (int)interstitialWatchGameCountMinMax.y);

        // Removed again in OnDestroy so the static events stop calling into a destroyed manager.
        GameEventManager.CharSelect += CharSelect;
        GameEventManager.GameOver += GameOver;

        UnityAdsInit();

        RequestBannerAd();
        RequestInterstitialAd();

        isReady = true;
    }

    void OnDestroy()
    {
        GameEventManager.CharSelect -= CharSelect;
        GameEventManager.GameOver -= GameOver;
    }

    void CharSelect()
    {
        AdmobInterstitialAdCheck();

        HideBannerAd();
    }

    /// <summary>
    /// Counts down on every game over, even with remove-ads set. Otherwise CancelInvoke drops any
    /// pending call so repeated game overs leave one ShowBannerAd, two seconds out.
    /// </summary>
    void GameOver()
    {
        interstitialWatchGameCount--;

        if (DataManager.instance.GetRemoveAds() == true)
        {
            bannerView.Destroy();
        }
        else
        {
            CancelInvoke();
            Invoke("ShowBannerAd", 2);
        }
    }

    #region UnityAds

    /// <summary>
    /// Chooses the game ID by platform and passes the SDK's current test-mode flag back in; on
    /// other platforms it only shows a notice, and only if a PopupManager exists.
    /// </summary>
    private void UnityAdsInit()
    {
        if (Advertisement.isSupported)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Advertisement.Initialize(unityAdsAndroidGameId, Advertisement.testMode);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Advertisement.Initialize(unityAdsIosGameId, Advertisement.testMode);
            }
            else
            {
                if (PopupManager.instance != null)
                {
                    PopupManager.instance.ShowNoticeCustomText("UnityAds Not Supported Platform", false);
                }
            }
        }
        else
        {
            if (PopupManager.instance != null)
            {
                PopupManager.instance.ShowNoticeCustomText("UnityAds Not Supported", false);
            }
        }
    }

    public bool GetReadyRewardAds()
    {
        return Advertisement.IsReady(rewardedVideoPlacementId);
    }

    // AddHp Ads
    public void ShowAddHpAd()
    {
        // Each rewarded ad shows the same placement but sets its own result callback, which
        // decides the reward; when none is ready only a notice appears.
        if (GetReadyRewardAds() == true)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = ShowAddHpAdHandleShowResult;

            Advertisement.Show(rewardedVideoPlacementId, options);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotReadyAdsAvailable(true);
        }
    }

    private void ShowAddHpAdHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GetRewards(0);
                break;

            case ShowResult.Skipped:
                PopupManager.instance.ShowNoticeAdsSkiped(true);
                break;

            case ShowResult.Failed:
                PopupManager.instance.ShowNoticeAdsFailed(true);
                break;
        }
    }

    // Go Ad Gift Box
    public void ShowAdGiftAd()
    {
        if (GetReadyRewardAds() == true)
        {
            // Recorded before playback, so the open time is set even if the video is later skipped
            // or fails.
            DataManager.instance.SetAdGiftOpenTimeNow();

            ShowOptions options = new ShowOptions();
            options.resultCallback = ShowAdGiftAdHandleShowResult;

            Advertisement.Show(rewardedVideoPlacementId, options);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotReadyAdsAvailable(true);
        }
    }

    private void ShowAdGiftAdHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GetRewards(1);
                break;

            case ShowResult.Skipped:
                PopupManager.instance.ShowNoticeAdsSkiped(true);
                break;

            case ShowResult.Failed:
                PopupManager.instance.ShowNoticeAdsFailed(true);
                break;
        }
    }

    // Continue
    public void ShowContinueAd()
    {
        if (GetReadyRewardAds() == true)
        {
            // The continue timer pauses during playback; every result then calls either
            // GameContinue or GameOver.
            ContinueTimer.instance.PauseTimer();

            ShowOptions options = new ShowOptions();
            options.resultCallback = ShowContinueAdHandleShowResult;

            Advertisement.Show(rewardedVideoPlacementId, options);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotReadyAdsAvailable(true);
        }
    }

    private void ShowContinueAdHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GameManager.instance.GameContinue();
                break;

            // Unlike the other rewarded ads, skipping or failing here also calls GameOver.
            case ShowResult.Skipped:
                PopupManager.instance.ShowNoticeAdsSkiped(true);
                GameManager.instance.GameOver();
                break;

            case ShowResult.Failed:
                PopupManager.instance.ShowNoticeAdsFailed(true);
                GameManager.instance.GameOver();
                break;
        }
    }

    public void ShowAdditionalRewardsAd()
    {
        if (GetReadyRewardAds() == true)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = ShowAdditionalRewardsAdHandleShowResult;

            Advertisement.Show(rewardedVideoPlacementId, options);
        }
        else
        {
            PopupManager.instance.ShowNoticeNotReadyAdsAvailable(true);
        }
    }

    private void ShowAdditionalRewardsAdHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GetRewards(2);
                break;

            case ShowResult.Skipped:
                PopupManager.instance.ShowNoticeAdsSkiped(true);
                break;

            case ShowResult.Failed:
                PopupManager.instance.ShowNoticeAdsFailed(true);
                break;
        }
    }

    /// <summary>
    /// Index 0 grants extra HP, 1 the ad gift, 2 additional rewards; other values do nothing.
    /// StopAllCoroutines cancels any grant still in its 0.5-second wait, so two completions within
    /// that time grant only the later one.
    /// </summary>
    public void GetRewards(int _num = 0)
    {
        StopAllCoroutines();

        if (_num == 0)
        {
            StartCoroutine(SetAdditionalHpDelay());
        }
        else if (_num == 1)
        {
            StartCoroutine(OpenAdGiftDelay());
        }
        else if (_num == 2)
        {
            StartCoroutine(SetAdditionalRewardsDelay());
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the grant waits until time
    /// resumes.
    /// </summary>
    IEnumerator SetAdditionalHpDelay()
    {
        yield return new WaitForSeconds(0.5f);

        DataManager.instance.SetAdditionalHpByAd();
    }

    IEnumerator OpenAdGiftDelay()
    {
        yield return new WaitForSeconds(0.5f);

        DataManager.instance.OpenAdGift();
    }

    IEnumerator SetAdditionalRewardsDelay()
    {
        yield return new WaitForSeconds(0.5f);

        DataManager.instance.SetAdditionalRewards();
    }

    #endregion
    
#region Admob

    /// <summary>
    /// Creates a smart-size bottom banner and starts loading it; showing and hiding are left to
    /// GameOver and CharSelect.
    /// </summary>
    public void RequestBannerAd()
    {
        string adUnitId = android_banner_id;
        
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Each call builds a fresh InterstitialAd and subscribes the close handler to it, so every
    /// closed ad is destroyed and the next one is requested at once.
    /// </summary>
    void RequestInterstitialAd()
    {
        string adUnitId = android_interstitial_id;

        interstitialAd = new InterstitialAd(adUnitId);
        
        AdRequest request = new AdRequest.Builder().Build();
        
        interstitialAd.LoadAd(request);

        interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
    }

    //  Method to handle completion of interstitial ad.
    public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        interstitialAd.Destroy();
        RequestInterstitialAd();
    }

    /// <summary>
    /// With remove-ads set nothing is shown; an unloaded interstitial is destroyed and none is
    /// requested here. Otherwise the count is redrawn before showing, so an ad that has not loaded
    /// yet still starts a new wait. Example: a draw of 4 reaches 0 on the fourth game over, and the
    /// next character select triggers the ad.
    /// </summary>
    void AdmobInterstitialAdCheck()
    {
        if (DataManager.instance.GetRemoveAds() == true)
        {
            if (interstitialAd.IsLoaded() == false)
            {
                interstitialAd.Destroy();
            }
            return;
        }

        if (interstitialWatchGameCount <= 0)
        {
            interstitialWatchGameCount = Utility.GetRandomRangeInt((int)interstitialWatchGameCountMinMax.x, (int)interstitialWatchGameCountMinMax.y);

            ShowInterstitialAd();
        }
    }

    /// <summary>
    /// Called by name through Invoke in GameOver, so renaming it silently stops the delayed banner.
    /// </summary>
    public void ShowBannerAd()
    {
        bannerView.Show();
    }

    public void HideBannerAd()
    {
        bannerView.Hide();
    }

    public void ShowInterstitialAd()
    {
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
        else
        {
            // When nothing is loaded, the unloaded one is destroyed and a new request starts; no ad appears now.
            interstitialAd.Destroy();
            RequestInterstitialAd();
        }
    }

    #endregion
}
