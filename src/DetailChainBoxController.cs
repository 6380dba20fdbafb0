/*
 * Close-up of a combination box with two digit panels. Each tap on a panel cycles its digit and
 * sprite, and OK compares the digits with a fixed code. A match sets the R10BoxQuestClear flag and
 * a mismatch resets the panels; once the flag is set, OK opens the InTheBox detail instead of
 * checking again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;

public class DetailChainBoxController : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;
	private AtlasSprite atlasSprite;

	/// <summary>
	/// The panels only use indices 1 and 2, so index 0 stays 0 and always matches correctAnswer[0].
	/// </summary>
	int[] answer = new int[3];
	/// <summary>
	/// Panel1 must read 0 and Panel2 must read 8; eight taps on Panel2 after a fresh Reset give
	/// answer {0,0,8}.
	/// </summary>
	int[] correctAnswer = new int[]{0, 0, 8};
	bool isEqual = true;

	public DetailChainBoxController()
	{
	}

	public override IEnumerator OnActiveLayout()
	{
		UserData.isDetail = true;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		atlasSprite = new AtlasSprite("Images/Room10_Texture");
		gameManager.SetArrow("");

		// Close
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
		{
			gameManager.HideDetail();
		});

		// パネルタップ
		for (int i = 1; i <= 2; i++)
		{
			// Copying the loop variable gives each closure its own panel number; capturing i
			// directly would make every handler see its final value, 3.
			int i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
				{
					OnClickPanel(i_Copy);
				}, true);
		}

		// OK
		ClickEvent.SetOnClickEvent(roomGO["ButtonOk"], () =>
		{
			if(!UserData.GetFlag("R10BoxQuestClear")) 
			{
				AnswerCheck();
			}
			else
			{
				gameManager.ShowDetail("InTheBox");
			}
		});

		// 初期化
		Reset();

		// 画像変更
		ChangeImagesByFlag();
		
		yield return null;
	}
	
	// フラグによって画像を変更する
	private void ChangeImagesByFlag()
	{
	}

	private void Reset()
	{
		answer = new int[3];
		for (int i = 1; i <= 2; i++)
		{
			roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Box_Btn" + answer[i]);
		}
		isEqual = true;
	}

	private void OnClickPanel(int buttonNumber)
	{
		// Digits wrap from 9 to 0, so ten taps bring a panel back to its starting value.
		if (answer[buttonNumber] < 9)
		{
			answer[buttonNumber]++;
		}
		else
		{
			answer[buttonNumber] = 0;
		}

		roomGO["Panel" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Box_Btn" + answer[buttonNumber]);
	}

	private void AnswerCheck()
	{
		// Stops at the first mismatch; isEqual starts true from Reset.
		for (int i = 0; i <= answer.Length - 1; i++)
		{
			if (!correctAnswer[i].Equals(answer[i]))
			{
				isEqual = false;
				break;
			}
		}
		if (!isEqual)
		{
			gameManager.ShowTapText("QuestFailure");
			Reset();
		}
		else
		{
			UserData.SetFlag("R10BoxQuestClear", true);
			gameManager.ShowTapText("QuestClear");
		}
	}
}
