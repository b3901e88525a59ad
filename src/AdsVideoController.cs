/*
 * Rewarded video ads run on two networks, Google Mobile Ads (AdMob) first and Unity Ads as a
 * fallback, through one persistent object. Start initializes AdMob, subscribes this instance's
 * handlers to the shared rewarded-video object, starts the first load, and then initializes Unity
 * Ads. ShowRewardedVideo picks whichever network has a video ready. Both reward paths,
 * HandleRewardBasedVideoRewarded for AdMob and AdCallbackhandler for Unity Ads, grant the same
 * prize from static GameManager state and then show a localized popup. Ad objects are kept in
 * static fields, so the static methods work only after Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


using UnityEngine.Advertisements;

public class AdsVideoController : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that wakes; Awake destroys the GameObject of any later copy, so one
    /// controller survives scene loads.
    /// </summary>
    public static AdsVideoController singleton;
    public static  InterstitialAd interstitial;
    public static AssetBundle _loadingAssetBundle;
    public static int typeAds;
    /// <summary>
    /// The shared AdMob rewarded-video object, assigned in InitFullAds; RequestRewardBasedVideo
    /// dereferences it, so calling it before Start throws.
    /// </summary>
    public static  RewardBasedVideoAd rewardBasedVideo;

    private string gameId = "0000000";
    void Awake()
    {
        if (singleton != null)
        {
            Destroy(gameObject);
        }
        else
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }
    }


    void Start()
    {

        // AdMob is initialized before any ad request is built; the first rewarded load follows in
        // InitFullAds.
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");

        this.InitFullAds();
        RequestInterstitial();

        Advertisement.Initialize(gameId, false);
    }

    private  void InitFullAds()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // The handlers are attached before the first LoadAd call, so the load, failure and reward
        // events of that first request already reach this instance.
        rewardBasedVideo.OnAdLoaded += (sender, args) => { HandleRewardBasedVideoLoaded(sender, args); };
        rewardBasedVideo.OnAdFailedToLoad += (sender, args) => { HandleRewardBasedVideoFailedToLoad(sender, args); };
        rewardBasedVideo.OnAdRewarded += (sender, args) => { HandleRewardBasedVideoRewarded(sender, args); };
        RequestRewardBasedVideo();
    }

    public static void RequestInterstitial(){
    }

    public static void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }


    public static void ShowAdFull(){
    }

    public static void ShowRewardedVideo()
    {
        // AdMob is tried first. The Unity Ads placement is used only when the AdMob video is
        // missing or not yet loaded.
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            // Starts loading the next video right after Show, so a later call can find one already
            // loaded.
            RequestRewardBasedVideo();
        }
        else
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackhandler;

            // If Unity Ads has no video ready either, nothing is shown and no reward is granted.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show ("rewardedVideo", options);
            }
        }

    }

    public void HandleRewardBasedVideoLoaded (object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    /// <summary>
    /// Prize depends on GameManager.BonusGift: 0 gives coins scaled by stage tier, 1 gives 10
    /// diamonds, and any other value gives nothing, although the popup still appears. For example,
    /// key_stage 15 fails the &lt; 10 test, passes &lt; 20 and adds 3500 coins; key_stage 40 or
    /// more adds 8000.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if(GameManager.BonusGift == 0)
        {
            if (GameManager.key_stage < 10) GameManager.totalCoin += 2500;
            else if (GameManager.key_stage < 20) GameManager.totalCoin += 3500;
            else if (GameManager.key_stage < 30) GameManager.totalCoin += 4500;
            else if (GameManager.key_stage < 40) GameManager.totalCoin += 6000;
            else GameManager.totalCoin += 8000;
        }
        else if(GameManager.BonusGift == 1)
        {
            GameManager.totalDiamon += 10;
        }

        Debug.Log(GameManager.BonusGift + "Bonus");

        // Vietnamese devices get the Vietnamese text; every other system language falls back to
        // English.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            MNPopup p =new MNPopup("Chúc mừng!", "Chúc mừng bạn đã nhận quà thành công!");


            p.AddAction("Ok", 
               () => { 
            });

            p.AddDismissListener(
                () => {
                }
                );

            p.Show();
        }else{
            MNPopup p =new MNPopup("Congratulations!", "The Gift has been received successfully!");


            p.AddAction("Ok", 
               () => { 
            });

            p.AddDismissListener(
                () => {
                }
                );

            p.Show();
        }
    }
     /// <summary>
     /// Freezes game time while a Unity ad is showing and then restores the earlier time scale
     /// rather than forcing 1. It waits one frame before it starts polling Advertisement.isShowing.
     /// </summary>
     IEnumerator WaitForAd()
     {
         float currentTimeScale = Time.timeScale;
         Time.timeScale = 0f;
 
         yield return null;
 
         while (Advertisement.isShowing)
             yield return null;
 
         Time.timeScale = currentTimeScale;
     }

     /// <summary>
     /// Unity Ads result callback. Finished grants the same reward and popup as the AdMob handler,
     /// Skipped only logs, and Failed has no case, so it does nothing.
     /// </summary>
     public static void AdCallbackhandler(ShowResult result)
        {

            switch (result)
            {
                case ShowResult.Finished:
              
                    if(GameManager.BonusGift == 0)
                    {
                        if (GameManager.key_stage < 10) GameManager.totalCoin += 2500;
                        else if (GameManager.key_stage < 20) GameManager.totalCoin += 3500;
                        else if (GameManager.key_stage < 30) GameManager.totalCoin += 4500;
                        else if (GameManager.key_stage < 40) GameManager.totalCoin += 6000;
                        else GameManager.totalCoin += 8000;
                    }
                    else if(GameManager.BonusGift == 1)
                    {
                        GameManager.totalDiamon += 10;
                    }

                    Debug.Log(GameManager.BonusGift + "Bonus");

                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MNPopup p =new MNPopup("Chúc mừng!", "Chúc mừng bạn đã nhận quà thành công!");


                        p.AddAction("Ok", 
                           () => { 
                        });

                        p.AddDismissListener(
                            () => {
                            }
                            );

                        p.Show();
                    }else{
                        MNPopup p =new MNPopup("Congratulations!", "The Gift has been received successfully!");


                        p.AddAction("Ok", 
                           () => { 
                        });

                        p.AddDismissListener(
                            () => {
                            }
                            );

                        p.Show();
                    }
                    // Reward the user.
                    break;
                case ShowResult.Skipped:
                     Debug.Log("Ad skipped. Son, I am dissapointed in you");
                    break;
            }
        }
}
