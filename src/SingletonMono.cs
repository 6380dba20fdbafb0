/*
 * Finds or creates one T on first use. An instance already in the scene is adopted; otherwise a
 * new object named after T is made and kept across scene loads.
 */
using UnityEngine;

/// <summary>
/// シーンをまたいで1つだけ存在するコンポーネント。なければ常駐オブジェクトを作って付ける
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // An adopted scene instance is not passed to DontDestroyOnLoad here.
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
