/*
 * Keeps a single persistent ad controller and routes each ad request to either an AdMob
 * interstitial or a Unity Ads rewarded video. Awake loads saved settings first and sets up both ad
 * services only when the no-ads flag is off. ShowAds stores the requested AdShowOption in a static
 * field. The close and result callbacks read that field to decide whether to notify MenuUI or
 * FinalScoreMenu, or to load the main menu scene.
 */
using Root;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;


public class AdManager : MonoBehaviour
{
	string gameId;
	[SerializeField]
	private string unityAdsId = "rewardedVideo";
    public AdsConfig adsConfig;
    AdmobAdsModule admobModule;
    ShowOptions optionUnityAds;
    public static AdManager Instance { get; set; }
    /// <summary>
    /// This field is shared between ShowAds and the later callbacks, so the most recent request
    /// decides who is notified.
    /// </summary>
    private static AdShowOption adOption;
    private void Awake()
    {
        // Saved settings load once, before ads, menus and the game read them.
        DataGame.LoadData();
        // A second copy destroys itself, so the first instance survives scene loads as the only
        // one.
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        if (!DataGame.isNoAds)
        {
            Init();
        }
    }
    void Init()
    {
        gameId = "YOUR_UNITY_ADS_GAME_ID";
        
        // A repeat Init skips initialization once Unity Ads is already up.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, true);
        }
        
         admobModule = new AdmobAdsModule();
        admobModule.Init(adsConfig);
		// Preloads an interstitial so the first ShowAdmob can find it ready.
		admobModule.LoadFullAds(HandleOnInterstitialLoaded, HandleOnInterstitialClosed);
		optionUnityAds = new ShowOptions { resultCallback = HandleShowResult };
    }
    public void ShowAdmob()
    {
        if (!DataGame.isNoAds)
        {
            if (admobModule.IsFullAdsLoaded())
            {
                admobModule.ShowFullAds();
                // Each shown interstitial is counted by one.
                FacebookControl.Instance.AddFullscreenAdmobAds(1);
            }
            else
            {
                // With no interstitial loaded, a new load is started and the close handler runs at
                // once, so the caller proceeds as though the ad had ended.
                admobModule.LoadFullAds(HandleOnInterstitialLoaded, HandleOnInterstitialClosed);
                HandleOnInterstitialClosed();
            }
        }
        else
        {
            HandleOnInterstitialClosed();
        }
    }
    public void ShowUnityAds()
    {
        if (!DataGame.isNoAds && Advertisement.IsReady(unityAdsId))
        {

            FacebookControl.Instance.AddVideoAds(1);
            Advertisement.Show(unityAdsId, optionUnityAds);

        }
        else
        {
            // With no video ready, or with no-ads on, the waiting menu gets the same call a
            // finished video would give it.
            if (adOption == AdShowOption.SkipWave)
            {
                MenuUI.Instance.HandleAdsClosed(adOption);
            }
            if (adOption == AdShowOption.Continue)
            {                
                FinalScoreMenu.Instance.HandleAdsClosed(adOption);
            }
            
        }
    }
    private void HandleOnInterstitialClosed()
    {

        // Normal game time is restored after any interstitial closes.
        Time.timeScale = 1;
        Debug.Log(adOption);
        UM_AdManager.LoadInterstitialAd();
        // Touch options return to MenuUI and MainMenu loads the scene. SkipWave and Continue go
        // through Unity Ads instead.
        if (adOption == AdShowOption.NormalTouch || adOption == AdShowOption.VRTouch)
        {
            MenuUI.Instance.HandleAdsClosed(adOption);
        }
        if (adOption == AdShowOption.MainMenu)
        {
            Debug.Log("Load main menu handle");
            SceneManager.LoadScene("Mainmenu");
        }
    }
    private void HandleOnInterstitialLoaded()
    {
    }

    private void HandleOnInterstitialLoadFail()
    {
    }
    public void ShowAds(AdShowOption option)
    {
        adOption = option;
        switch (option)
        {
            case AdShowOption.NormalTouch:
			    // The integer overload returns a value from 1 to 10. Values 1, 2 and 3 show an ad,
			    // which gives a 30% chance. The other touches skip straight to the menu handler.
			    int i = Random.Range(1, 11);
                if (i < 4)
                    ShowAdmob();
                else
                    MenuUI.Instance.HandleAdsClosed(adOption);
                break;
            case AdShowOption.VRTouch:
                ShowAdmob();
                break;
            case AdShowOption.SkipWave:
                ShowUnityAds();
                break;
            case AdShowOption.MainMenu:
                ShowAdmob();
                break;
            case AdShowOption.Continue:
                ShowUnityAds();
                break;
        }
    }
    void HandleShowResult(ShowResult result)
    {
        // Only a finished video notifies the menus. A skipped or failed video triggers no
        // callback.
        if (result == ShowResult.Finished)
        {     

            if (adOption == AdShowOption.SkipWave)
            {
                MenuUI.Instance.HandleAdsClosed(adOption);
            }
            if (adOption == AdShowOption.Continue)
            {                
                FinalScoreMenu.Instance.HandleAdsClosed(adOption);                
            }
        }
        
    }
}
