// Stand-ins for the services no machine here reaches: Unity Ads (UnityEngine.Advertisements), Chartboost
// (ChartboostSDK), Google Analytics (GoogleAnalyticsV4), the store's billing (InAppBilling) and the phone's
// Android bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject). No ad is shown and nothing is paid:
// a rewarded video reports Failed and a purchase is canceled unless a test's own call sets another answer.
// Each prints what it was asked to do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        /// <summary>What a shown video reports; set only by a test's own call.</summary>
        public static ShowResult result = ShowResult.Failed;
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) {
            isInitialized = true;
            Debug.Log("[ads] Unity Ads initialised for " + gameId);
        }

        public static void Show(string placementId, ShowOptions showOptions = null) {
            Debug.Log("[ads] Unity Ads shows " + (placementId ?? "the default placement") + ": " + result);
            showOptions?.resultCallback(result);
        }

        internal static void Reset() {
            result = ShowResult.Failed;
            isInitialized = false;
        }
    }
}

namespace ChartboostSDK {
    public class CBLocation {
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public static readonly CBLocation GameScreen = new CBLocation("Game Screen");
        public override string ToString() => location;
    }

    public static class Chartboost {
        public static void showInterstitial(CBLocation location) => Debug.Log("[ads] Chartboost interstitial at " + location);
    }
}

namespace InAppBilling {
    public static class Billing {
        /// <summary>Whether the store answers paid; set only by a test's own call.</summary>
        public static bool paid;

        public static void Purchase(string sku, Action<string> successful, Action<string> canceled) {
            Debug.Log("[billing] " + sku + (paid ? ": paid" : ": not paid, canceled"));
            (paid ? successful : canceled)(sku);
        }
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour {
    public void LogScreen(string title) => Debug.Log("[analytics] screen: " + title);
}

namespace UnityEngine {
    /// <summary>Records what is set on it; printed, it shows the class and those calls.</summary>
    public class AndroidJavaObject {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            calls.AddRange(args.Select(a => a?.ToString()));
        }

        public T Call<T>(string methodName, params object[] args) {
            calls.Add(methodName + " " + string.Join(" ", args));
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args) {
            if (methodName == "startActivity") Debug.Log("[phone] startActivity " + args[0]);
        }

        public override string ToString() => className + "(" + string.Join(", ", calls) + ")";
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName, args);
    }
}
