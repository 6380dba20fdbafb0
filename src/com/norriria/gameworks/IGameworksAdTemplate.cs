namespace com.norriria.gameworks
{
    /// <summary>
    /// 广告插件的接口，由GameworksAdTemplate实现
    /// </summary>
    public interface IGameworksAdTemplate
    {
    }
}
