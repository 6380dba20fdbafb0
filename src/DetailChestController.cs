/*
 * Runs the close-up of a four-dial chest lock. Each dial cycles from 1 to 6 and is held only in
 * memory, so every activation starts with all dials at 1. OK compares the dials with a fixed code:
 * a match sets the clear flag and opens the chest, and a mismatch shows failure and resets the
 * dials. A pipe in the layout can be taken once as item 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DetailChestController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;
    AtlasSprite atlasSprite;
    int[] answer = new int[5];
    /// <summary>
    /// Slot 0 is 0 to match answer[0]; dials 1 to 4 must read 5, 6, 4 and 2.
    /// </summary>
    int[] correctAnswer = { 0, 5, 6, 4, 2 };
    bool isEqual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        atlasSprite = new AtlasSprite("Images/Room6_Texture");
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());
        for (int i = 1; i <= 4; i++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Btn" + i_Copy], () => OnClickPanel(i_Copy), true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOk"], () => AnswerCheck());
        ClickEvent.SetOnClickEvent(roomGO["Pipe"], () => GetItemIronRod());

        // Calling Reset on every activation redraws the dials at 1, because their values are not
        // stored in UserData.
        Reset();
        ChangeImagesByFlag();

        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("R6ChestQuestClear"))
        {
            roomGO["TreasureChestClose"].SetActive(false);
            roomGO["TreasureChestOpen"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemIronRod"))
        {
            roomGO["Pipe"].SetActive(false);
        }
    }
    void GetItemIronRod()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(10);
        UserData.SetFlag("GetItemIronRod", true);
        gameManager.ShowTapText("GetItemIronRod");
        ChangeImagesByFlag();
    }
    void Reset()
    {
        // The sprite index is the dial value minus one, so a value of 1 shows TreasureChest_Btn0.
        answer = new int[] { 0, 1, 1, 1, 1 };
        for (int i = 1; i <= 4; i++)
        {
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("TreasureChest_Btn" + (answer[i] - 1));
        }
        isEqual = true;
    }
    void OnClickPanel(int buttonNumber)
    {
        // ボタンに応じて数字を変更
        if (answer[buttonNumber] < 6)
        {
            answer[buttonNumber]++;
        }
        else
        {
            answer[buttonNumber] = 1;
        }
        roomGO["Panel" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("TreasureChest_Btn" + (answer[buttonNumber] - 1));
    }
    void AnswerCheck()
    {
        //正誤判定
        for (int i = 0; i <= answer.Length - 1; i++)
        {
            // The first mismatch sets isEqual to false and ends the loop; Reset sets it back to
            // true.
            if (! correctAnswer[i].Equals(answer[i]))
            {
                isEqual = false;
                break;
            }
        }
        //clear or failure表示
        if (! isEqual)
        {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }
        else
        {
            UserData.SetFlag("R6ChestQuestClear",true);
            gameManager.ShowTapText("QuestClear");
            ChangeImagesByFlag();
        }
    }


}
