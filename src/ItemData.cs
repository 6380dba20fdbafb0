/// <summary>
/// アイテム番号
/// </summary>
public class ItemData
{
    public enum ItemNumber
    {
        // アイテムなし
        NULL = 0,
    }
}
