/*
 * Starts each screen's OnActiveLayout as a coroutine from Start. The static scene change loads the
 * new scene only once the screen is fully black, then fades back in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 画面（シーン・部屋・詳細・ポップアップ）のスクリプトの基底クラス
/// </summary>
public abstract class LayoutController : MonoBehaviour
{
    /// <summary>
    /// オブジェクトの開始時にコルーチンとして実行される初期化処理
    /// </summary>
    public abstract IEnumerator OnActiveLayout();

    void Start()
    {
        StartCoroutine(OnActiveLayout());
    }

    /// <summary>
    /// 暗転してからシーンを読み込み、明転する
    /// </summary>
    public static void ChangeScene(string sceneName)
    {
        BlackOutController.ToBlack(delegate
            {
                SceneManager.LoadScene(sceneName);
                BlackOutController.FromBlack();
            }
        );
    }
}
