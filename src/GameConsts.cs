/// <summary>
/// Holds the app's store identifiers and picks store links by runtime platform. The info and review
/// properties return an Android market link for the bundle, or an App Store link with
/// IOS_APPSTORE_APP_ID inserted, or a web address on any other platform, including the editor.
/// </summary>
public class GameConsts
{
    /// <summary>
    /// IOS APP STORE
    /// </summary>
    public const string IOS_APPSTORE_APP_ID = "YOUR_APPSTORE_APP_ID";

    /// <summary>
    /// Bundle ID
    /// </summary>
    public const string BUNDLE_ID = "com.pujiadev.skipwork";
    
    public static string GAME_INFO_URL
    {
        get
        {
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                return "market://details?id=com.pujiadev.skipwork";
            }
            else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                return string.Format("itms-apps://itunes.apple.com/app/id{0}", IOS_APPSTORE_APP_ID);
            }
            return "https://www.welletec8.com/";
        }
    }

    public static string GAME_REVIEW_URL
    {
        get
        {
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                return "market://details?id=com.pujiadev.skipwork";
            }
            else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                // Unlike GAME_INFO_URL, this iOS link opens the reviews page for the same ID
                // instead of the app page.
                return string.Format("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id={0}&pageNumber=0&sortOrdering=2&mt=8", IOS_APPSTORE_APP_ID);
            }
            return "https://www.welletec8.com/";
        }
    }
}
