/*
 * Popup asking the player to rate the app. Japanese keeps the sprites already on the prefab, while
 * English and any other language load a localized atlas and swap the picture and three button
 * sprites. The review button opens the store page from URL.GetStoreURL, and the not-show button
 * records that choice through UserData before closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class ReviewController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
	private AtlasSprite atlasSprite;

	public ReviewController()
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
			descriptionText.text =　"今後も楽しいアプリを\n提供していく為、\nアプリの評価をお願いします";
		}
		else if (Initializer.language == "English")
		{
			descriptionText.text =　"Please give me a rating";
			
			// The atlas is created only in these branches, so SetImageOverseas must not run on the
			// Japanese path, where atlasSprite stays null.
			atlasSprite = new AtlasSprite("Images/Overseas/GameUI_Texture_OverSeas");
			SetImageOverseas();
		}
		else
		{
			descriptionText.text =　"请给我们打个分支持一下,老铁!";
			
			atlasSprite = new AtlasSprite("Images/Chinese/GameUI_Texture_OverSeas");
			SetImageOverseas();
		}
		yield return null;
		
		yield break;
	}
	
	private void SetImageOverseas()
	{
		popupGO["Image"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ReviewImage");
		popupGO["ButtonReview"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonEvaluation");
		popupGO["ButtonLater"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonLater");
		popupGO["ButtonNotShow"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonNotShow");
	}

	public void OnClickButtonReview()
	{
		Application.OpenURL(URL.GetStoreURL());
		Hide();
	}

	public void OnClickButtonNotShow()
	{
		UserData.SetGetNoReviewPopup(true);
		Hide();
	}
}
