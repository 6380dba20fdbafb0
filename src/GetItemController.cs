/*
 * Popup shown when an item is obtained. On activation it reads GameManager.popItemNumber and shows
 * that item's sprite and name from ItemSetting. For items marked isSynthesis it also makes the
 * picture clickable. A click combines the shown item with the currently selected one when that
 * selection is its synthesisNumber, replacing both with the completion item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetItemController : LayoutController
{
	private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;
	private ItemSettingBase itemData;
	private ItemSetting itemSetting;
	private Image itemImage;
	private TextMeshProUGUI itemName;
	private TextMeshProUGUI itemText;
	private int count;

	public GetItemController()
	{
	}

	public void View(int _itemNumber)
	{
	}

	public void Hide()
	{
		gameManager.GO["TextArea"].SetActive(false);
		Destroy(this.gameObject);
	}

	public override IEnumerator OnActiveLayout()
	{
		Debug.Log("オンアクティブ");
		ObjectController.GetAllGameObject(this.gameObject);
		popupGO = ObjectController.ObjectGO;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		itemSetting = GameObject.Find("ItemSetting").GetComponent<ItemSetting>();
		itemImage = popupGO["Item"].GetComponent<Image>();
		itemName = popupGO["ItemName"].GetComponent<TextMeshProUGUI>();
		
		// popItemNumber must be set before this popup activates, since it is the only place this
		// class reads the item to display.
		ChangeImage(gameManager.popItemNumber);
		yield return null;
		
		yield break;
	}

	private void ChangeImage(int _itemNumber)
	{
		itemData = itemSetting.GetItemData(_itemNumber);
		itemImage.sprite = itemSetting.itemGetSP[_itemNumber];
		itemImage.SetNativeSize();
		itemName.text = itemData.itemName;
		if (itemData.isSynthesis)
		{
			AddClickEvent();
		}
	}

	private void AddClickEvent()
	{
		EventTrigger eventTrigger = popupGO["Item"].AddComponent<EventTrigger>();
		eventTrigger.triggers = new List<EventTrigger.Entry>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((x) => { OnClickEvent(); });
		eventTrigger.triggers.Add(entry);
	}

	private void OnClickEvent()
	{
		ItemSynthesis();
	}

	private void ItemSynthesis()
	{
		// Clicks made with any other item selected are ignored, and the popup stays open.
		if (UserData.selectedItem != itemData.synthesisNumber)
		{
			return;
		}

		// Both ingredients are removed before the result is granted, and popItemNumber then points
		// at the result. For example, a completionNumber of 8 sets flag ItemSynthesis8Get and also
		// shows the GetItemMap1 text.
		Hide();
		gameManager.LostItem(itemData.itemNumber);
		gameManager.LostItem(itemData.synthesisNumber);
		gameManager.GetItem(itemData.completionNumber);
		UserData.SetFlag("ItemSynthesis" + itemData.completionNumber + "Get", true);
		gameManager.popItemNumber = itemData.completionNumber;
		Debug.Log("合成\n" + itemData.itemNumber);
		if (itemData.completionNumber == 8)
		{
			gameManager.ShowTapText("GetItemMap1");
		}
	}
}
