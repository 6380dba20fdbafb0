/*
 * Banner event callbacks; by their parameters, failure reports a message where the other three
 * report an ad platform.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// banner广告的监听
    /// </summary>
    public interface IGameworksAdBannerListener
    {
        void OnBannerLoaded(string adPlatform);
        void OnBannerFailed(string message);
        void OnBannerClicked(string adPlatform);
        void OnBannerClosed(string adPlatform);
    }
}
