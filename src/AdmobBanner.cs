/*
 * Keeps one AdMob smart banner at the top of the screen. It is hidden during play and shown while
 * paused or on a win or loss screen. It also counts component starts to decide when a Chartboost
 * interstitial is cached and later shown after a loss. Start builds and loads the view and sets
 * the static instance that ShowBanner needs. Update then polls GameVar every frame and toggles
 * visibility, with isShowing stopping repeated Show and Hide calls. The load handler hides the
 * view again, so a load that finishes during a pause is shown again on the next frame.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

using ChartboostSDK;

public class AdmobBanner : MonoBehaviour
{
	public bool adLoaded;

    static public bool isShowing = false;
	private BannerView bannerView;

    private string adUnitID = "ca-app-pub-0000000000000000/0000000000";

    static public bool isAdExpanded;

    /// <summary>
    /// Static, so it counts Start calls across scene loads; it is reset only when a loss shows the
    /// interstitial.
    /// </summary>
    static public int willShowChartBoost;

    static public AdmobBanner instance;

	// Use this for initialization
	void Start ()
	{
        instance = this;

        isShowing = false;
        isAdExpanded = false;

        Debug.Log("Loading banner");

        Debug.Log("Init Amazon Ads");

        // Random.Range with ints excludes 3, so rnd is 0, 1 or 2, and the second unit id is used
        // about one start in three.
        int rnd = Random.Range(0,3);

        if (rnd == 1) adUnitID = "ca-app-pub-0000000000000000/1111111111";

        bannerView = new BannerView (adUnitID, AdSize.SmartBanner, AdPosition.Top);
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.LoadAd(createAdRequest());

        bannerView.Hide();

        // For example, on the third start the count reaches 3, an interstitial is cached, and the
        // next loss shows it.
        willShowChartBoost++;
        if (willShowChartBoost >= 3)
        {
            Debug.Log("caching in game chartboost");
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
	}

	// Update is called once per frame
	void Update ()
	{
        // Escape quits the app only while isAdExpanded is false; Start resets it to false.
        if (Input.GetKeyDown(KeyCode.Escape) && !AdmobBanner.isAdExpanded)
        {
            Application.Quit();
        }

        if (GameVar.isPaused)
        {
            if (!isShowing) ShowBanner();
        } 
        else if (GameVar.gameStatus == GameVar.WINGAME || GameVar.gameStatus == GameVar.LOSEGAME)
        {
            if (!isShowing) ShowBanner();

            if (GameVar.gameStatus == GameVar.LOSEGAME && willShowChartBoost >= 3)
            {
                Debug.Log("showing chartboost");
                // The count is reset before showing, so the interstitial is shown once rather than
                // on every frame the loss screen stays up.
                willShowChartBoost = 0;
                Chartboost.showInterstitial(CBLocation.Default);
            }

        } else
        {
            if (isShowing)
            {
                Debug.Log("Destroying banner loop");
                isShowing = false;
                bannerView.Hide();
            }
        }
	}

	void OnDestroy()
	{
		Debug.Log("Destroying banner");
        bannerView.Hide();
		bannerView.AdLoaded -= HandleAdLoaded;
		bannerView.AdFailedToLoad -= HandleAdFailedToLoad;
		bannerView.Destroy();
    }
		
    /// <summary>
    /// Static so other scripts can call it, but it goes through instance, so a Start must have run
    /// first.
    /// </summary>
    static public void ShowBanner()
    {
        instance.bannerView.Show();

        isShowing = true;
    }

    void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		Debug.Log ("Admob FAILED loaded");
		adLoaded = false;
	}

	void HandleAdLoaded (object sender, System.EventArgs e)
	{
		Debug.Log ("Admob loaded");
		bannerView.Hide();
        isShowing = false;

		adLoaded = true;
	}

	AdRequest createAdRequest ()
	{
		return new AdRequest.Builder ().AddTestDevice ("SIMULATOR")
                                       .AddTestDevice("TEST_DEVICE_ID")
                                       .AddKeyword("game")
                                       .Build();


	}
}
