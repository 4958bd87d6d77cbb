/*
 * Keeps one persistent instance that forwards screen names to a serialized GoogleAnalyticsV4
 * component; MainMenuScript calls LogScreen on each screen change.
 */
using UnityEngine;

public class GoogleAnalyticsController : MonoBehaviour
{
    public static GoogleAnalyticsController Instance;
    [SerializeField]
    private GoogleAnalyticsV4 googleAnalytics;

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else if (Instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }



    public void LogScreen(string msg) {
        googleAnalytics.LogScreen(msg);
    }
}
