/*
 * Popup telling the player that no video is available right now and to try again later, with the
 * message chosen by Initializer.language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class NoMovieController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	public NoMovieController()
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
		// The popup must contain a child named Text with a TextMeshProUGUI component, or this
		// dictionary lookup throws before any message is set.
		TextMeshProUGUI descriptionText = popupGO["Text"].GetComponent<TextMeshProUGUI>();
		if (Initializer.language == "Japanese")
		{
			descriptionText.text =　"ただいま見れる動画はありません\n時間をおいてから\n再度お試しください";
		}
		else if (Initializer.language == "English")
		{
			descriptionText.text =　"Please see again later";
		}
		else
		{
			descriptionText.text =　"目前没啥好看的东西\n请过一会儿再试一下";
		}
		yield return null;
		
		yield break;
	}
}
