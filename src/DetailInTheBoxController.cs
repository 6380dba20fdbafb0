/*
 * Close-up detail view whose activation sets UserData.isDetail, passes an empty string to SetArrow
 * and wires ButtonBatsu to GameManager.HideDetail. Its object lookups come from ObjectController
 * right after GetAllGameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class DetailInTheBoxController : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;

	public DetailInTheBoxController()
	{
	}

	public override IEnumerator OnActiveLayout()
	{
		UserData.isDetail = true;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// The other detail views shown here pass the same empty string, while Room1Controller
		// passes N.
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
