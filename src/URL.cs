/*
 * Returns external page addresses for store listings and the privacy policy. Each store method
 * starts from its Android address, replaces it for iOS and reassigns the same Android value in the
 * Android branch, so Auto and Editor keep the Android default. As Initializer.platformMode's
 * getter returns Android, the Android address is what each of these methods yields.
 * PrivacyPolicyURL has no platform branch.
 */
using UnityEngine;

/// <summary>
/// 外部URLをリダイレクトしているサーバーのURL
/// </summary>
public class URL
{
    /// <summary>
    /// 外部URLを返す
    /// </summary>
    public static string GetStoreURL()
    {
        string url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate"; // Androidをデフォルトに設定
        // Compared against Initializer's property, not the running device, so the result follows
        // that getter.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/jp/app/-/id1410559618?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate";
        }
        return url;
    }

    /// <summary>
    /// Developer listing, chosen by the same platform check as GetStoreURL.
    /// </summary>
    public static string OtherAppURL()
    {
        string url = "https://www.taptap.com/developer/23888"; // Androidをデフォルトに設定
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/cn/developer/welletec8-limited/id1436425196#see-all/i-phonei-pad-apps";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://www.taptap.com/developer/23888";
        }
        return url;
    }

    /// <summary>
    /// Same platform pattern; TitleManager uses it for both a link button and the banner.
    /// </summary>
    public static string HelpTheCat1URL()
    {
        string url = "https://www.taptap.com/app/156861"; // Androidをデフォルトに設定
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/cn/app/-/id1450152631?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://www.taptap.com/app/156861";
        }
        return url;
    }



     /// <summary>
     /// Same Android-default, iOS-override pattern as the methods above.
     /// </summary>
     public static string HelpTheCat3URL()
    {
        string url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest"; // Androidをデフォルトに設定
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/jp/app/-/id1414699512?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest";
        }
        return url;
    }

        public static string CatHouseURL()
    {
        string url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse"; // Androidをデフォルトに設定
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/jp/app/-/id1387701678?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse";
        }
        return url;
    }

        public static string YandereURL()
    {
        string url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2"; // Androidをデフォルトに設定
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/jp/app/-/id1366842082?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
        }
        return url;
    }

    /// <summary>
    /// Same pattern, with its own Android and iOS addresses.
    /// </summary>
    public static string VelreBexURL()
    {
        string url = "https://play.google.com/store/apps/details?id=com.velrebex.DetectiveHiyoko"; // Android
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            url = "https://itunes.apple.com/jp/app/-/id1261720146?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            url = "https://play.google.com/store/apps/details?id=com.velrebex.DetectiveHiyoko";
        }
        return url;
    }

    /// <summary>
    /// One fixed address for every platform.
    /// </summary>
    public static string PrivacyPolicyURL()
    {
        string url = "http://developer.example/privacy.html";
        return url;

    }
}
