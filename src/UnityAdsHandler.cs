using System;
using UnityEngine;
using KidozSDK;
using GoogleMobileAds.Api;

public class UnityAdsHandler : MonoBehaviour
{
    private static UnityAdsHandler _instance;

    [Header("Initialization")]
    public string androidAppID;
    public string iosAppID;
    
    [Space]
    [Header("Interstitial")]
    public string androidInterstitialAdUnitId;
    public string iOSInterstitialAdUnitId;

    [Space]
    [Header("Rewarded Video")]
    public string androidRewardedVideoAdUnitId;
    public string iOSRewardedVideoAdUnitId;

    [Space]
    public int videoAdsViewed;

    private InterstitialAd interstitial;
    private NativeExpressAdView nativeExpressAdView;
    private RewardBasedVideoAd rewardBasedVideo;

    // Callbacks
    private Action<bool> callBackRewardedVideo;
    private Action<bool> callBackInterstitial;

    public static UnityAdsHandler Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    
    void Start()
    {
        Debug.Log("### Kidoz: Starting...");

        Kidoz.initSuccess += Kidoz_InitSuccess;
        Kidoz.initError += Kidoz_InitError;

        Kidoz.rewardedReady += Kidoz_RewardedReady;
        Kidoz.rewardedOnLoadFail += Kidoz_RewardedOnLoadFail;

        Kidoz.rewardedClose += Kidoz_RewardedClose;

        Kidoz.interstitialReady += Kidoz_InterstitialReady;
        Kidoz.interstitialClose += Kidoz_InterstitialClose;
    }

    #region Show Ads

    public void ShowRewardedVideo(Action<bool> finishCallback = null)
    {
        if (!Kidoz.getIsRewardedLoaded())
            return;

        callBackRewardedVideo = finishCallback;

        // Mute sounds before Ads show, because UnityAds pauses sounds by itself...
        GameData.Instance.MusicEnabled = false;
        SoundManager.Instance.PlayMusic(0f);

        // Count ad views...
        videoAdsViewed++;

        if (Kidoz.getIsRewardedLoaded())
            Kidoz.showRewarded();
    }

    public void ShowInterstitial(Action<bool> finishCallback = null)
    {
        if (!Kidoz.getIsInterstitialLoaded())
            return;

        callBackInterstitial = finishCallback;

        // Mute sounds before Ads show, because UnityAds pauses sounds by itself...
        if (Kidoz.getIsInterstitialLoaded())
        {
            GameData.Instance.MusicEnabled = false;
            SoundManager.Instance.PlayMusic(0f);

            Kidoz.showInterstitial();
        }

        if (GameData.Instance.IsAdsShowFirst)
            return;

        GameData.Instance.IsAdsShowFirst = true; 
        GameData.Instance.Save();
    }

    #endregion

    #region Kidoz

    private void Kidoz_InitSuccess(string obj)
    {
        Debug.Log("### Kidoz: Init success...");
        Kidoz.generateInterstitial();
        Kidoz.generateRewarded();
    }

    private void Kidoz_InitError(string obj)
    {
        Debug.Log("### Kidoz: Init failed...");
    }

    private void Kidoz_RewardedReady(string obj)
    {
        Debug.Log("### Kidoz: Rewarded ready...");

        GameManager.Instance.HomeTabButtons.SetVideoAdsEnable(true);
    }

    private void Kidoz_RewardedOnLoadFail(string obj)
    {
        Debug.Log("### Kidoz: Rewarded failed to load...");

        GameManager.Instance.HomeTabButtons.SetVideoAdsEnable(false);
    }

    private void Kidoz_InterstitialReady(string obj)
    {
        Debug.Log("### Kidoz: Interstitial ready...");
    }

    private void Kidoz_RewardedClose(string obj)
    {
        Kidoz.generateRewarded();

        if (callBackRewardedVideo != null)
            callBackRewardedVideo(true);
    }

    private void Kidoz_InterstitialClose(string obj)
    {
        Kidoz.generateInterstitial();

        if (callBackInterstitial != null)
            callBackInterstitial(true);
    }

    public bool IsReadyRewardedKidoz()
    {
        return Kidoz.getIsRewardedLoaded();
    }

    public bool IsReadyInterstitialKidoz()
    {
        return Kidoz.getIsInterstitialLoaded();
    }
    #endregion

    #region AdMob
    private AdRequest CreateAdRequest()
    {
        AdRequest adRequest= new AdRequest.Builder()
            .TagForChildDirectedTreatment (true) /// kids direction
            .AddKeyword("game")
            .Build();

        return adRequest;
    }

    #region Interstitial
    private void AdMob_RequestInterstitial()
    {
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = androidInterstitialAdUnitId;
        #elif UNITY_IPHONE
        string adUnitId = iOSInterstitialAdUnitId;
        #else
        string adUnitId = "unexpected_platform";
        #endif
        
        // Clean up interstitial before using it
        if (interstitial != null)
            interstitial.Destroy();
        
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += AdMob_HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += AdMob_HandleInterstitialFailedToLoad;
        interstitial.OnAdClosed += AdMob_HandleInterstitialClosed;

        interstitial.LoadAd(CreateAdRequest());
    }

    public bool AdMob_IsInterstitalReady()
    {
        return interstitial.IsLoaded();
    }

    private void AdMob_ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
        }
    }
    
    ////////

    private void AdMob_HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("### AdMob: Interstitial failed to load");
    }

    private void AdMob_HandleInterstitialLoaded(object sender, EventArgs e)
    {
        Debug.Log("### AdMob: Interstitial loaded");
    }

    private void AdMob_HandleInterstitialClosed(object sender, EventArgs e)
    {
        Debug.Log("### AdMob: Interstitial closed");

        // Request new interstitail after close...
        AdMob_RequestInterstitial();

        // Send callBack success
        if (callBackInterstitial != null)
            callBackInterstitial(true);
    }
    #endregion

    #region Rewarded Video
    private void AdMob_RequestRewardBasedVideo()
    {
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = androidRewardedVideoAdUnitId;
        #elif UNITY_IPHONE
        string adUnitId = iOSRewardedVideoAdUnitId;
        #else
        string adUnitId = "unexpected_platform";
        #endif

        rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId);
    }

    public bool AdMob_IsRewardedVideoReady()
    {
        return rewardBasedVideo.IsLoaded();
    }


    /// <summary>
    /// Shows the reward based video.
    /// </summary>
    private void AdMob_ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

    ////////

    private void AdMob_HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        Debug.Log("### AdMob: Video loaded");
    }

    private void AdMob_HandleRewardBasedVideoOpened(object sender, EventArgs e)
    {
        Debug.Log("### AdMob: Video opened");
    }

    private void AdMob_HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("### AdMob: Video failed to load");
    }

    private void AdMob_HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        Debug.Log("### AdMob: Video closed");

        // Request new VIDEO AD after close...
        AdMob_RequestRewardBasedVideo();

        // Send callBack success
        if (callBackRewardedVideo != null)
            callBackRewardedVideo(true);
    }
    #endregion
    #endregion
}
