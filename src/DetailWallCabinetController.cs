/*
 * Runs the wall cabinet detail: the player enters a sequence with two buttons, and OK checks it
 * against a fixed five-step code. While the puzzle is unsolved, each button gets a click handler
 * that records the press and press/release handlers that swap its sprite. OnClickPanel writes each
 * press into answer at slot pushCount. AnswerCheck compares all slots and either sets
 * R5CabinetQuestClear or shows the failure text and clears the entry. Once the flag is set, the
 * button handlers return early and OK only closes the detail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class DetailWallCabinetController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    /// <summary>
    /// Counts clicks since the last Reset. It keeps growing past 5, but only clicks 1 to 5 are
    /// stored.
    /// </summary>
    private int pushCount;

    /// <summary>
    /// Holds the press state between the press and release handlers, so ChangeButtonImage knows
    /// which sprite to show.
    /// </summary>
    private bool isPush;
    /// <summary>
    /// Slot 0 is never written, and slots 1 to 5 hold the button number of each click, or 0 if no
    /// click was recorded.
    /// </summary>
    private int[] answer = new int[6];
    /// <summary>
    /// The required order is Button2, Button1, Button2, Button2, Button1. The leading 0 matches the
    /// unused answer[0].
    /// </summary>
    private int[] correctAnswer = { 0, 2, 1, 2, 2, 1 };
    private bool isEqual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        atlasSprite = new AtlasSprite("Images/Room5_Texture");

        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], delegate
        {
            gameManager.HideDetail();
        });
        // If the cabinet is already solved when the detail opens, no button handlers are attached
        // and the entry is not reset.
        if (!UserData.GetFlag("R5CabinetQuestClear"))
        {
            for (int i = 1; i <= 2; i++)
            {
                var i_Copy = i;
                // The closures use i_Copy because a for loop variable is shared by all iterations.
                // Only the lookup name uses i directly, and that is evaluated at once.
                ClickEvent.SetOnClickEvent(roomGO["Button" + i], delegate
                {
                    OnClickPanel(i_Copy);
                }, true);
            }
            for (int i = 1; i <= 2; i++)
            {
                var i_Copy = i;
                ClickEvent.SetOnPressEvent(roomGO["Button" + i], delegate
                {
                    isPush = true;
                    ChangeButtonImage(i_Copy);
                }, true);
            }
            for (int i = 1; i <= 2; i++)
            {
                var i_Copy = i;
                ClickEvent.SetOnReleaseEvent(roomGO["Button" + i], delegate
                {
                    isPush = false;
                    ChangeButtonImage(i_Copy);
                }, true);
            }
            Reset();
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOk"], delegate
        {
            if (!UserData.GetFlag("R5CabinetQuestClear"))
            {
                AnswerCheck();
            }
            else
            {
                gameManager.HideDetail();
            }
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("R5CabinetQuestClear"))
        {
        }
    }

    private void Reset()
    {
        // Clears slots 1 to 5. Slot 0 is always 0.
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = 0;
        }
        pushCount = 0;
        isEqual = true;
    }

    private void OnClickPanel(int buttonNumber)
    {
        if (UserData.GetFlag("R5CabinetQuestClear")) return;
        // The count goes up and the sound plays even for a sixth click, but that click is not
        // stored. Example: seven clicks record only the first five.
        pushCount++;
        Sound.PlaySE("pyoko", 1f);
        if (pushCount > 5) return;
        answer[pushCount] = buttonNumber;
    }

    private void ChangeButtonImage(int buttonNumber)
    {
        if (UserData.GetFlag("R5CabinetQuestClear")) return;
        if (!isPush)
        {
            // Any release, even one after the puzzle is solved, returns early before this point.
            roomGO["Button" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("WallCabinet_ButtonOff");
        }
        else
        {
            roomGO["Button" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("WallCabinet_ButtonOn");
        }

    }

    private void AnswerCheck()
    {
        // Set back to true before each check, so a failed attempt does not carry over into the
        // next one.
        isEqual = true;
        // Fewer than five clicks leave trailing zeros, which never match 1 or 2, so the check
        // fails. Clicks past the fifth are ignored, so five correct clicks followed by extras
        // still pass.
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
            Debug.Log("不正解");
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }
        else
        {
            Debug.Log("正解");
            gameManager.ShowTapText("QuestClear");
            UserData.SetFlag("R5CabinetQuestClear", true);
            ChangeImagesByFlag();

        }
    }
}
