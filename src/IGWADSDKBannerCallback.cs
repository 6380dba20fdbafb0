/// <summary>
/// GWADSDKのバナーの状態を受け取るリスナー
/// </summary>
public interface IGWADSDKBannerCallback
{
    /// <summary>
    /// Each banner state arrives as its own call carrying one string.
    /// </summary>
    void onBannerShow(string pStr);
    void onBannerClose(string pStr);
    void onBannerError(string pStr);
}
