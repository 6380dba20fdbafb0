/*
 * Popup telling the player the inventory is full, with its message picked by Initializer.language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class ItemMaxController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	public ItemMaxController()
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
		// popupGO is static but is reassigned from ObjectController.ObjectGO on each activation,
		// before any lookup.
		popupGO = ObjectController.ObjectGO;
		TextMeshProUGUI descriptionText = popupGO["Text"].GetComponent<TextMeshProUGUI>();
		// Only the exact strings Japanese and English are matched; every other language value,
		// including null, falls through to the Chinese message.
		if (Initializer.language == "Japanese")
		{
			descriptionText.text =　"アイテムがいっぱいで\n入手できません";
		}
		else if (Initializer.language == "English")
		{
			descriptionText.text =　"Items are full and can not be obtained";
		}
		else
		{
			descriptionText.text =　"道具栏已满\n拿不下啦";
		}
		yield return null;
		
		yield break;
	}
}
