/*
 * Runs the close-up of a five-panel box puzzle. Each of the five buttons cycles its panel through
 * values, and every value is written through UserData, so entries survive closing and reopening
 * the close-up. OK compares the entries with a fixed code: a match sets the clear flag and opens
 * the box, and a mismatch shows failure and zeroes every entry. Once the box is open, a small key
 * inside can be taken as item 13.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailBoxController : LayoutController
{
    /// <summary>
    /// Child objects of this layout, looked up by name and refilled from ObjectController on every
    /// activation; because the field is static, every instance shares it.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;
    AtlasSprite atlasSprite;
    /// <summary>
    /// The buttons never change index 0, so it stays 0. Indices 1 to 5 hold the panel values, and 0
    /// there means the panel has not been pressed yet.
    /// </summary>
    int[] answer = new int[6];
    /// <summary>
    /// Index 0 is 0 so that it matches answer[0]; only indices 1 to 5 form the actual code.
    /// </summary>
    int[] correctAnswer = { 0, 9, 4, 3, 5, 2 };
    /// <summary>
    /// Only Reset sets this back to true, so it must run after every failed check; a success leaves
    /// it true.
    /// </summary>
    bool isEqual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        atlasSprite = new AtlasSprite("Images/Room9_Texture");
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());
        for (int i = 1; i <= 5; i++)
        {
            // The loop variable is copied so that each lambda keeps its own button number instead
            // of sharing the final value of i.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Btn" + i_Copy], () => OnClickPanel(i_Copy), true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOk"], () => AnswerCheck());
        ClickEvent.SetOnClickEvent(roomGO["Key"], ()=>GetItemSmallKey());

        AnswerSet();
        ChangeImagesByFlag();

        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("R9BoxQuestClear"))
        {
            roomGO["BoxCloseObject"].SetActive(false);
            roomGO["BoxOpenObject"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemSmallKey"))
        {
            roomGO["Key"].SetActive(false);
        }
    }
    void GetItemSmallKey()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(13);
        UserData.SetFlag("GetItemSmallKey", true);
        gameManager.ShowTapText("GetItemSmallKey");
        ChangeImagesByFlag();
    }
    void AnswerSet()
    {
        // On the very first opening, the stored answers are seeded from the all-zero array, so
        // later reads start at 0.
        if (!UserData.GetFlag("AnswerSet"))
        {
            for (int i = 1; i <= 5; i++)
            {
                UserData.SetBoxQuestAnswer(i, answer[i]);
            }
            UserData.SetFlag("AnswerSet", true);
        }

        // Reads each stored value back. A button is drawn off when its value is 0 and on
        // otherwise, and its panel gets the sprite named after the value, so a value of 3 gives
        // Pop_Box_Btn3.
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = UserData.GetBoxQuestAnswer(i);
            if (answer[i] == 0)
            {
                roomGO["Btn" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_BtnOff");
            }
            else
            {
                roomGO["Btn" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_BtnOn");
            }
            roomGO["Panel" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_Btn" + answer[i]);
        }
    }
    void Reset()
    {
        answer = new int[6];
        for (int i = 1; i <= 5; i++)
        {
            UserData.SetBoxQuestAnswer(i, answer[i]);
            roomGO["Btn" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_BtnOff");
            roomGO["Panel" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_Btn" + answer[i]);
        }
        isEqual = true;
    }
    void OnClickPanel(int buttonNumber)
    {
        // ボタンに応じて数字を変更
        if (UserData.GetBoxQuestAnswer(buttonNumber) < 11)
        {
            answer[buttonNumber]++;
            UserData.SetBoxQuestAnswer(buttonNumber,answer[buttonNumber]);
        }
        else
        {
            answer[buttonNumber] = 1;
            UserData.SetBoxQuestAnswer(buttonNumber, answer[buttonNumber]);
        }
        Sound.PlaySE("pyoko", 1f);
        roomGO["Btn"+buttonNumber].GetComponent<SpriteRenderer>().sprite= atlasSprite.GetSprite("Pop_Box_BtnOn");
        roomGO["Panel" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_Box_Btn" + answer[buttonNumber]);
    }
    void AnswerCheck()
    {
        //正誤判定
        for (int i = 0; i <= answer.Length - 1; i++)
        {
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
            // Reset zeroes the entries in memory and in UserData and restores isEqual for the next
            // attempt.
            Reset();
        }
        else
        {
            UserData.SetFlag("R9BoxQuestClear",true);
            gameManager.ShowTapText("QuestClear");
            ChangeImagesByFlag();
        }
    }
}
