/*
 * Controls the first room; every tap handler is ignored while GameManager.isAnimation is set, and
 * progress is kept in UserData flags. Tapping the cheese grants item 1 and hides it. Tapping the
 * mouse with item 1 selected consumes it, plays the cheese animation and, after a delay, reveals
 * the fence collider that moves the player to room 3. The dishes detail opens only after the
 * cheese has been picked up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class Room1Controller : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;

	public Room1Controller()
	{
	}

	/// <summary>
	/// Clears UserData.isDetail, which the detail controllers set to true, before gathering objects
	/// and wiring the tap handlers.
	/// </summary>
	public override IEnumerator OnActiveLayout()
	{
		// 画像表示
		UserData.isDetail = false;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.SetArrow("N");

		// 空き地のフェンスタップイベント
		ClickEvent.SetOnClickEvent(roomGO["FenceOpenCollider"], () =>
		{
			if (gameManager.isAnimation)
			{
				return;
			}
			UserData.nowRoomNumber = 3;
			gameManager.ChangeRoom(UserData.nowRoomNumber);
		});

		// 空き地のお皿のタップイベント
		ClickEvent.SetOnClickEvent(roomGO["Dishes"], () =>
		{
			if (gameManager.isAnimation)
			{
				return;
			}
			if (!UserData.GetFlag("GetItemCheese"))
			{
				return;
			}
			gameManager.ShowDetail("Dishes");
		});

		// チーズタップ
		ClickEvent.SetOnClickEvent(roomGO["Cheese1"], () =>
		{
			if (gameManager.isAnimation)
			{
				return;
			}
			GetItemCheese();
		});

		// ネズミタップ
		ClickEvent.SetOnClickEvent(roomGO["Mouse1"], () =>
		{
			if (gameManager.isAnimation)
			{
				return;
			}
			UseItemCheese();
		});

		// セリフ開始
		ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () =>
		{
			if (gameManager.isAnimation)
			{
				return;
			}
			gameManager.ShowTapText("OnClickWhiteCatR1");
		});

		// 画像変更
		ChangeImagesByFlag();

		yield return null;
	}

	// フラグによって画像を変更する
	private void ChangeImagesByFlag()
	{
		// アイテム取得前
		if (UserData.GetFlag("GetItemCheese"))
		{
			roomGO["Cheese1"].SetActive(false);
		}

		// ネズミにチーズ与える前
		if (UserData.GetFlag("UseItemCheese"))
		{
			// These three changes run both on activation, when the flag was set in an earlier
			// visit, and from the delayed call after the mouse is fed.
			roomGO["CheeseAnim"].SetActive(false);
			roomGO["MouseAfter"].SetActive(true);
			roomGO["FenceOpenCollider"].SetActive(true);
		}
	}

	// チーズ取得
	private void GetItemCheese()
	{
		gameManager.GetItem(1);
		UserData.SetFlag("GetItemCheese", true);
		gameManager.ShowTapText("GetItemCheese");
		ChangeImagesByFlag();
	}

	// アイテム使用
	private void UseItemCheese()
	{
		// チーズ以外選択してた場合
		if (UserData.selectedItem != 1)
		{
			gameManager.ShowTapText("UseItemCheeseBefore");
			return;
		}
		
		gameManager.UseItem(true);
		
		// The flag is set at once, but ChangeImagesByFlag is deferred three seconds, so the Cheese
		// trigger starts before CheeseAnim is deactivated and the fence collider appears.
		UserData.SetFlag("UseItemCheese", true);
		roomGO["CheeseAnim"].GetComponent<Animator>().SetTrigger("Cheese");
		
		// アニメーション中に判定が取れなくなるためanimationで呼出は禁止
		Invoke("ChangeImagesByFlag", 3f);
	}
}
