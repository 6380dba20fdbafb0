/*
 * Confirmation popup that warns the saved progress will be erased, with its message chosen by
 * Initializer.language. Any value other than Japanese or English gets the Chinese text. Yes wipes
 * all saved preferences and loads MangaScene, while No only closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class ContinueController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	public ContinueController()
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
			descriptionText.text = "途中までの保存データがあります。\n最初から始める場合保存データは\n削除されます。\nよろしいですか？";
		}
		else if (Initializer.language == "English")
		{
			descriptionText.text = "May I erase the data in the middle of the game?";
		}
		else
		{
			descriptionText.text = "上次玩到一半的记录还在哦。\n重新开始的话\n以前的记录会被删除。\n可以吗？";
		}
		yield return null;
		
		yield break;
	}

	public void OnClickButtonYes()
	{
		// Destroy takes effect at the end of the frame, so the deletion and scene change below
		// still run after Hide.
		Hide();
		PlayerPrefs.DeleteAll();
		ChangeScene("MangaScene");
	}

	public void OnClickButtonNo()
	{
		Hide();
	}
}
