/*
 * Keeps one ChartboostAdController alive across scenes and shows a Chartboost interstitial at the
 * game-screen location on request.
 */
using UnityEngine;

using UnityEngine.UI;
using ChartboostSDK;

public class ChartboostAdController : MonoBehaviour {

    public static ChartboostAdController instance;

   

    // Use this for initialization
    void Awake () {

        if (instance == null)
        {
            instance = this;

        }else if (instance != this)
        {
            // A duplicate destroys its own GameObject, keeping the first instance.
            Destroy(gameObject);

        }
        DontDestroyOnLoad(gameObject);
    }
	
    public void showChartboostAd()
    {
        Chartboost.showInterstitial(CBLocation.GameScreen);
    }
}
