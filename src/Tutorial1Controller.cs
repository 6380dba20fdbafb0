/*
 * Two-page tutorial popup: the first tap hides page one and shows page two, and the second sets
 * the TutorialFinish flag and closes. For languages other than Japanese, both page sprites come
 * from a localized atlas; Japanese keeps the prefab's sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class Tutorial1Controller : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
	private AtlasSprite atlasSprite;
	/// <summary>
	/// Starts at 0; taps after the second match neither branch, so an extra quick tap before
	/// destruction does nothing.
	/// </summary>
	private int clickCount;

	public Tutorial1Controller()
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
		if (Initializer.language == "Japanese")
		{
		}
		else if (Initializer.language == "English")
		{
			atlasSprite = new AtlasSprite("Images/Overseas/GameUI_Texture_OverSeas");
			SetImageOverseas();
		}
		else
		{
			atlasSprite = new AtlasSprite("Images/Chinese/GameUI_Texture_OverSeas");
			SetImageOverseas();
		}
		yield return null;
	}

	private void SetImageOverseas()
	{
		// Both pages are swapped up front, so page two already has its localized sprite when Next
		// activates it.
		popupGO["Tutorial1"].GetComponent<Image>().sprite = atlasSprite.GetSprite("Tutorial1");
		popupGO["Tutorial2"].GetComponent<Image>().sprite = atlasSprite.GetSprite("Tutorial2");
	}

	public void OnClickTutorial()
	{
		clickCount++;
		if (clickCount == 1)
		{
			Next();
		}
		else if (clickCount == 2)
		{
			Finish();
		}
	}

	private void Next()
	{
		popupGO["Tutorial1"].SetActive(false);
		popupGO["Tutorial2"].SetActive(true);
	}
	
	// チュートリアル終了　再度チュートリアルが表示されないようにフラグを立てる
	private void Finish()
	{
		UserData.SetFlag("TutorialFinish", true);
		Hide();
	}
}
