/*
 * Central static settings for version numbers, ad and rate-prompt thresholds, scene names, store
 * identifiers and social links, plus helpers that build Play Store URLs from the Android
 * identifiers and load the two scenes by name. The URL builders read the non-readonly statics each
 * time they are called, so changing PRODUCT_ID_ANDROID or ANDROID_DEVELOPER at runtime changes
 * every URL built afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppConfigs
{
    public static readonly string GAME_VERSION = "1.0";
    public static readonly int GAME_VERSION_CODE = 1;
    public static readonly int NUM_TO_SHOW_RATE_US = 5;
    public static readonly int NUM_TO_SHOW_ADS = 3;
    public static readonly string MenuScene = "MainMenu";
    public static readonly string GamePlayScene = "Game";

    public static string IOS_DEVELOPER = "YOUR_IOS_DEVELOPER_ID";
    public static string ANDROID_DEVELOPER = "ExampleStudio";
    public static string PRODUCT_ID_IOS = "YOUR_IOS_APP_ID";
    public static string PRODUCT_ID_ANDROID = "com.examplestudio.geometryrush";
    public static string IAP_PRODUCT_REMOVE_ADS = "REMOVE_ADS";

    public const string FACEBOOK_LINK = "https://www.facebook.com/examplestudio/";
    public const string TWITTER_LINK = "https://twitter.com/examplestudio";
    public const string INSTAGRAM_LINK = "https://instagram.com/examplestudio";
    public const string PRIVACY_LINK = "https://policy.examplestudio.example/";
    public static string GetMarketUrl()
    {
        // The market scheme opens the store app directly, while GetAppUrl builds the web page for
        // the same package id.
        return "market://details?id=" + PRODUCT_ID_ANDROID;
    }
    public static string GetAppUrl()
    {
        return "https://play.google.com/store/apps/details?id=" + PRODUCT_ID_ANDROID;
    }

    // how to: https://developer.android.com/distribute/marketing-tools/linking-to-google-play#PerformingSearch
    public static string GetDeveloperUrl()
    {
        // Searches the store for apps published under ANDROID_DEVELOPER.
        return "market://search?q=pub:" + ANDROID_DEVELOPER;
    }

    public static void LoadSceneMenu()
    {
        SceneManager.LoadScene(MenuScene);
    }

    public static void LoadSneneGamePlay()
    {
        SceneManager.LoadScene(GamePlayScene);
    }
}
