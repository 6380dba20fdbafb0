/*
 * Plays music and effects on two AudioSources of one persistent object built by Initialize, which
 * must run first because every static call goes through instance. Play and stop calls stop all of
 * the object's coroutines, so a newer call cancels a fade-out that is still running.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// BGM・効果音の再生。常駐オブジェクト「Sound」のAudioSourceで鳴らす
/// </summary>
public class Sound : MonoBehaviour
{
    private static Sound instance;
    private AudioSource bgmSource;
    private AudioSource seSource;

    public static void Initialize()
    {
        GameObject obj = new GameObject("Sound");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<Sound>();
        instance.bgmSource = obj.AddComponent<AudioSource>();
        instance.bgmSource.loop = true;
        instance.seSource = obj.AddComponent<AudioSource>();
    }

    public static void PlayBGM(string name, float volume = 1f)
    {
        // フェードアウト中なら止める
        instance.StopAllCoroutines();
        instance.bgmSource.Stop();
        // Clips load from Resources/Sound/BGM by name; the volume set next also resets any level a
        // fade had lowered.
        instance.bgmSource.clip = Resources.Load<AudioClip>("Sound/BGM/" + name);
        instance.bgmSource.volume = volume;
        instance.bgmSource.Play();
    }

    public static void PlaySE(string name, float volume = 1f)
    {
        instance.seSource.PlayOneShot(Resources.Load<AudioClip>("Sound/SE/" + name), volume);
    }

    /// <summary>
    /// fadeTime秒かけてBGMをフェードアウトして止める
    /// </summary>
    public static void StopBGM(float fadeTime)
    {
        instance.StopAllCoroutines();
        instance.StartCoroutine(instance.FadeOutBGM(fadeTime));
    }

    public static void StopAllSE()
    {
        instance.seSource.Stop();
    }

    public static void StopAllSound()
    {
        instance.StopAllCoroutines();
        StopAllSE();
        instance.bgmSource.Stop();
    }

    private IEnumerator FadeOutBGM(float fadeTime)
    {
        float startVolume = bgmSource.volume;
        // Volume falls linearly with elapsed time: with fadeTime 2 from 0.8, the volume is 0.4
        // after 1 second; fadeTime 0 skips the loop and stops at once.
        for (float time = 0f; time < fadeTime; time += Time.deltaTime)
        {
            bgmSource.volume = startVolume * (1f - time / fadeTime);
            yield return null;
        }
        bgmSource.Stop();
    }
}
