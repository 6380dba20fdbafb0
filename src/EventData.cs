using UnityEngine;

/// <summary>
/// Plain holder for one event's data string, wait flag and item-get settings; it has no behavior.
/// </summary>
public class EventData
{
    public string data;

    /// <summary>
    /// trueだと何かしらのクリックイベントを開始した時点で待機に移る
    /// ※一つ前に実行したフラグが優先（以下までのフラグを反映）
    /// itemGet,isWatched,ClickShowMovie,WaitTimer,clickWaitFlag,showPopupの内のいずれか
    /// </summary>
    public bool clickWaitFlag;

    /// <summary>
    /// アイテム入手フラグ
    /// これ以降はアイテムを取ったらイベントが開始したりしなかったり、条件アイテムが存在しないなら表示のみ
    /// </summary>
    public bool itemGet;

    /// <summary>
    /// 取得するアイテムのID
    /// </summary>
    public int getItemNumber;
}
