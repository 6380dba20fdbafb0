/*
 * Close-up view of the dishes. Activation marks the game as being in a detail view, clears the
 * navigation arrow and wires the close button to GameManager.HideDetail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;

public class DetailDishesController : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;

	public DetailDishesController()
	{
	}

	public override IEnumerator OnActiveLayout()
	{
		// Room1Controller sets isDetail back to false when its room layout activates.
		UserData.isDetail = true;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.SetArrow("");

		// Close
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
		{
			gameManager.HideDetail();
		});

		// 画像変更
		ChangeImagesByFlag();
		
		yield return null;
	}
	
	// フラグによって画像を変更する
	private void ChangeImagesByFlag()
	{
	}
}
