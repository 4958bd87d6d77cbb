/*
 * Wraps Unity Ads: one persistent instance initialises the service and shows ads, and a finished
 * rewarded video raises the static videoComplete event for any listener. showRewardedVideo passes
 * HandleShowResult as the result callback; only a Finished result fires the event, while skips and
 * failures are just logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{

    [SerializeField]
    private bool testMode;


    public delegate void AdCallback();

    public static event AdCallback videoComplete;

    public static UnityAdsController instance;
    public string zoneId;
    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = string.Empty;
    public int rewardQty = 250;

    /// <summary>
    /// Keeps the first instance as the shared one and destroys later copies, so reloading a scene
    /// does not leave two controllers.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }


    void Start()
    {
        // Initialise only once, and only where ads are supported. The Android id is used on every
        // platform.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(androidGameId, testMode);
        }
    }

    // Implement a function for showing a rewarded video ad:
    public void showRewardedVideo()
    {
        // An empty zone id becomes null, so no placement name is passed to Show.
        if (string.IsNullOrEmpty(zoneId))
        {
            zoneId = null;
        }
        ShowOptions showOptions = new ShowOptions();
        showOptions.resultCallback = HandleShowResult;
        Advertisement.Show(zoneId, showOptions);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Checking for null first avoids invoking the event when nobody has subscribed.
                if (videoComplete != null)
                {

                    videoComplete();
                }
                Debug.Log("Video completed. User rewarded " + rewardQty + " credits.");
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
        
    public void showVideoAd()
    {
        // Shows the "video" placement with no result callback, so it never raises videoComplete.
        Advertisement.Show("video");
    }
}
