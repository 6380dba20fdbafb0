/*
 * Flattens a hierarchy into one static name-to-object map that each GetAllGameObject call
 * replaces, so lookups only see the root scanned most recently.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画面内のオブジェクトを名前で引けるようにする
/// </summary>
public class ObjectController
{
    /// <summary>
    /// 最後にGetAllGameObjectを呼んだ時の結果（名前→オブジェクト）
    /// </summary>
    public static Dictionary<string, GameObject> ObjectGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// rootの下にある全オブジェクト（非アクティブも含む）を新しい辞書に登録する
    /// </summary>
    public static void GetAllGameObject(GameObject root)
    {
        ObjectGO = new Dictionary<string, GameObject>();
        AddChildren(root.transform);
    }

    private static void AddChildren(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // The walk is depth-first and skips the root itself; a repeated name keeps the object
            // visited last, so of two children named Door, the second one stays.
            ObjectGO[child.name] = child.gameObject;
            AddChildren(child);
        }
    }
}
