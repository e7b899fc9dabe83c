using GoogleMobileAds.Api;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    private RewardBasedVideoAd rewardedVideo; 
    private BannerView bannerView;

    private int timesDisplayedBanner;

    private bool rewardedVideoHandlersSet;
    private bool bannerLoaded;
    private bool bannerDisplayed;
    private bool rewarded;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        RequestRewardedVideo();
        RequestBanner();
    }

    private void RequestRewardedVideo()
    {
#if UNITY_EDITOR
        string adUnitId = "unexpected_platform";
#elif UNITY_ANDROID
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
#elif UNITY_IOS
		string adUnitId = "";
#else
        string adUnitId = "unexpected_platform";
#endif

        rewardedVideo = RewardBasedVideoAd.Instance;
        // create our request used to load the ad.
        AdRequest request = new AdRequest.Builder().Build();
        rewardedVideo.LoadAd(request, adUnitId);

        if (!rewardedVideoHandlersSet)
        {
            rewardedVideo.OnAdLoaded += this.HandleOnAdLoadedRV;
            rewardedVideo.OnAdFailedToLoad += this.HandleOnAdFailedToLoadRV;
            rewardedVideo.OnAdClosed += this.HandleOnAdClosedRV;
            rewardedVideo.OnAdRewarded += this.HandleOnAdRewarded;
            rewardedVideoHandlersSet = true;
        }
    }

    public bool RewardedVideoIsLoad()
    {
        return rewardedVideo.IsLoaded();
    }

    public void ShowRewardedVideo()
    {
        if (rewardedVideo.IsLoaded())
        {
            rewardedVideo.Show();
        }
    }

    public void HandleOnAdLoadedRV(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoadRV(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdClosedRV(object sender, System.EventArgs args)
    {
        GameManager.Instance.anuncioFechado = true;
        RequestRewardedVideo();
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        GameManager.Instance.rewarded = true;
    }

    private void RequestBanner()
    {
#if UNITY_EDITOR
        string adUnitId = "unexpected_platform";
#elif UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/0000000001";
#elif UNITY_IOS
		string adUnitId = "";
#else
        string adUnitId = "unexpected_platform";
#endif

        // create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // create our request used to load the ad.
        AdRequest request = new AdRequest.Builder().Build();
        // load the banner with the request.
        bannerView.LoadAd(request);

        bannerView.OnAdLoaded += this.HandleOnAdLoadedBanner;
    }

    public void ShowBanner()
    {
        timesDisplayedBanner++;
        if (bannerLoaded && timesDisplayedBanner % 2 == 0)
        {
            bannerView.Show();
            bannerDisplayed = true;
        }
    }

    public void CloseBanner()
    {
        if (bannerDisplayed)
        {
            bannerDisplayed = false;
            bannerView.Destroy();
            bannerLoaded = false;

            RequestBanner();
        }
    }

    public void HandleOnAdLoadedBanner(object sender, System.EventArgs args)
    {
        bannerLoaded = true;
        bannerView.Hide();
    }
}
