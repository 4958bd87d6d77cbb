/*
 * Shows an ad, saves the current painting as a PNG under the persistent data path, and opens the
 * Android share chooser with the image and a text. Share builds an ACTION_SEND intent through
 * Unity's Java bridge and starts it from the current Unity activity.
 */
using System.IO;
using System;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public string ScreenshotName = "screenshot.png";
    private int AdCount;

    public void ShareScreenshotWithText(string text)
    {
        // AdCount alternates the ad source: even counts show the video ad and odd ones the other
        // controller's ad, starting with the video.
        if(AdCount % 2 == 0) {
            UnityAdsController.instance.showVideoAd();
            AdCount++;
        } else {
            ChartboostAdController.instance.showChartboostAd();
            AdCount++;
        }
        byte[] dataToSave = EvlaTix.MobilePaint.instance.GetScreenshot().EncodeToPNG();
        // The file name is the local time to the second, so two shares in the same second write
        // the same file.
        string screenShotPath = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        Debug.Log(screenShotPath);
        File.WriteAllBytes(screenShotPath, dataToSave);
        Share(text, screenShotPath, "", "");
       
         
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", jChooser);

    }
}
