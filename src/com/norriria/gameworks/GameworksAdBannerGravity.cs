/*
 * Two banner positions; TOP, as the first member, has the value 0.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// banner广告的位置
    /// </summary>
    public enum GameworksAdBannerGravity
    {
        TOP,
        BOTTOM,
    }
}
