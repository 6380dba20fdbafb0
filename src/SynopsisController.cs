/*
 * Popup showing the story so far, with its text picked by Initializer.language. For English and
 * any other non-Japanese value, the picture is replaced with PreviousImage from a localized atlas,
 * while Japanese keeps the prefab's sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class SynopsisController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
	private AtlasSprite atlasSprite;

	public SynopsisController()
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
			descriptionText.text =　"たまたま外を歩いていたら、強盗が落とした1億円を拾ってしまったにゃ。 \n\n勘違いされて牢屋に入れられたところをなんとか脱出したんだけど・・・";
		}
		else if (Initializer.language == "English")
		{
			// The atlas has to be created before SetImageOverseas, which reads it; the order of
			// the text assignment does not matter.
			atlasSprite = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");
			SetImageOverseas();
			descriptionText.text =　"If I happened to walk outside, I picked up 100 million yen the robber dropped.\n\nI managed to escape where I was misunderstood and put in prison ...";
		}
		else
		{
			atlasSprite = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");
			SetImageOverseas();
			descriptionText.text =　"本喵在外面走的时候碰巧捡到了银行大盗掉落的1亿日元。\n\n结果我被警察误认为是劫匪而入狱，最后好不容易逃了出来但是 ...";
		}
		yield return null;
		
		yield break;
	}

	private void SetImageOverseas()
	{
		// Requires a child named Image with an Image component on the popup.
		popupGO["Image"].GetComponent<Image>().sprite = atlasSprite.GetSprite("PreviousImage");
	}
}
