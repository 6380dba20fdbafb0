/*
 * Popup offering a hint in exchange for watching a video ad. OnClickShow stops all sound and then
 * asks GameAdManager to play the video. On success it sets the watched flags and closes. On
 * failure it shows obj, whose own click handler hides it and closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class ShowMovieController : LayoutController
{
	/// <summary>
	/// Assigned in the Inspector; it must be set, or both the failure callback and objclick throw.
	/// </summary>
	public GameObject obj;
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	public ShowMovieController()
	{
	}

	public void View()
	{
	}
	
	public void Hide()
	{
		Destroy(this.gameObject);
	}

	public override IEnumerator OnActiveLayout()
	{
		ObjectController.GetAllGameObject(this.gameObject);
		popupGO = ObjectController.ObjectGO;
		TextMeshProUGUI descriptionText = popupGO["Text"].GetComponent<TextMeshProUGUI>();
		if (Initializer.language == "Japanese")
		{
			descriptionText.text =　"動画を視聴して\nヒントを見ますか？";
		}
		else if (Initializer.language == "English")
		{
			descriptionText.text = "Read the video and read the tips";
		}
		else
		{
			descriptionText.text =　"观看广告\n就可以获得提示哦！";
		}
		yield return null;
		
		yield break;
	}

	public void OnClickShow()
	{
		Sound.StopAllSE();
		Sound.StopBGM(0.5f);
		// 動画再生
		SingletonMono<GameAdManager>.Instance.ShowVideo(() =>
		{
			Debug.Log("播放视频广告成功");
			// 動画再生成功
			GameAdManager.watchVideo = true;
			GameAdManager.iswatched = true;
			Hide();
		}, () =>
		{
			Debug.Log("播放视频广告失败");
			// 動画再生失敗
			GameAdManager.watchVideo = false;
			obj.SetActive(true);
		});
	}

	public void objclick()
	{
		obj.SetActive(false);
		Hide();
    }
}
