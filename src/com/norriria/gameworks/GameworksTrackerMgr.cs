/*
 * Looks up the channel ID under the key tracker.channel in the ad configuration on every call;
 * nothing is cached.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// 渠道信息
    /// </summary>
    public class GameworksTrackerMgr : SingletonMono<GameworksTrackerMgr>
    {
        /// <summary>
        /// 渠道ID，在广告配置里的 tracker.channel
        /// </summary>
        public string GetChannelID()
        {
            return GameworksAdMgr.GetConfig().GetAdConfigureID("tracker.channel");
        }
    }
}
