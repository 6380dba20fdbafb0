/*
 * Sets up the game-over screen: it collects named objects under CanvasClear, lowers the
 * PausedCount that GameManager checks, and for any language but Japanese replaces the background
 * and continue-button sprites from a language atlas. Continue sets GameOverContinue, so the game
 * scene keeps the current room.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SocialConnector;
using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : LayoutController
{
	private AtlasSprite atlasSprite1;
	Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();


	public override IEnumerator OnActiveLayout ()
	{
		ObjectController.GetAllGameObject (GameObject.Find("CanvasClear"));
		GO = ObjectController.ObjectGO;

		var pausedCount = UserData.GetInt("PausedCount");
		pausedCount -= 1;
		UserData.SetInt("PausedCount", pausedCount);

		// Japanese keeps the scene's own sprites; any language other than Japanese or English uses
		// the Chinese atlas.
		if (Initializer.language == "Japanese")
        {
		}
		else if (Initializer.language == "English")
		{
			atlasSprite1 = new AtlasSprite("Images/Overseas/Other1_Texture_OverSeas");
			SetImageOverseas();
        }
		else
		{
			atlasSprite1 = new AtlasSprite("Images/Chinese/Other1_Texture_OverSeas");
			SetImageOverseas();
		}

		yield return null;
	}

	private void SetImageOverseas() {
		GO["Background"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("OpeningManga_6");
		GO["ButtonContinue"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("ButtonContinue");
	}

    public void OnClickButtonContinue()
    {
        Sound.PlaySE("pyoko");
		UserData.SetFlag("GameOverContinue", true);
		ChangeScene("GameScene");
	}

	public void OnClickButtonTwitter()
	{
		Sound.PlaySE("pyoko");
		// Sharing is handed to the ShareController on ButtonTwitter.
		GO["ButtonTwitter"].GetComponent<ShareController>().OnClickShare();
	}
}
