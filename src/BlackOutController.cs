/*
 * Fades one image to opaque and back, taking half a second each way, through static calls that go
 * to the single stored instance. isBlackOuting turns true as the fade to black starts and false
 * only when the fade back finishes, so it spans the whole dark stretch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 暗転用プレハブ（Prefabs/BlackOut）のスクリプト。全シーンに常駐する
/// </summary>
public class BlackOutController : MonoBehaviour
{
    /// <summary>
    /// 暗転・明転の途中はtrue
    /// </summary>
    public static bool isBlackOuting = false;

    private static BlackOutController instance;

    private const float fadeTime = 0.5f;

    private Image image;

    void Awake()
    {
        // The last instance to wake replaces any earlier one; ToBlack or FromBlack called before
        // any Awake finds no instance.
        instance = this;
        image = GetComponent<Image>();
    }

    /// <summary>
    /// 暗転し、真っ暗になったらcallbackを呼ぶ
    /// </summary>
    public static void ToBlack(Action callback)
    {
        isBlackOuting = true;
        instance.image.DOFade(1f, fadeTime).OnComplete(() => callback());
    }

    /// <summary>
    /// 明転する
    /// </summary>
    public static void FromBlack()
    {
        instance.image.DOFade(0f, fadeTime).OnComplete(() => isBlackOuting = false);
    }
}
