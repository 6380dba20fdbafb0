/*
 * Runs the barrel detail puzzle: nine panels toggle on and off, and OK compares the whole pattern
 * with a fixed answer. OnActiveLayout wires the close, panel and OK handlers, then calls Reset so
 * every opening starts with all panels off. Each tap flips one entry of answer and swaps that
 * panel's sprite. AnswerCheck then either sets R2BarrelQuestClear or shows the failure text and
 * resets. Room2Controller and Room11Controller read that flag later: the first starts the boss cat
 * scene and the second picks the cannon outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class DetailBarrelController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    /// <summary>
    /// Indexed by panel number 1 to 9. Index 0 is never written, so it stays false.
    /// </summary>
    private bool[] answer = new bool[10];
    /// <summary>
    /// The winning pattern is panels 1, 6 and 8 on and all others off. Entry 0 is false so that it
    /// matches the unused answer[0].
    /// </summary>
    private bool[] correctAnswer = { false, true, false, false, false, false, true, false, true, false };
    /// <summary>
    /// Only Reset sets this back to true. A failed check always goes through Reset, so each check
    /// starts from true.
    /// </summary>
    private bool isEqual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        atlasSprite = new AtlasSprite("Images/Room2_Texture");

        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], delegate
        {
            gameManager.HideDetail();
        });
        for (int i = 1; i <= 9; i++)
        {
            // A C# for loop shares one variable across iterations, so without this copy every
            // panel's handler would see the final value 10.
            var i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel_" + i_Copy], delegate
            {
                OnClickPanel(i_Copy);
            }, true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOk"], delegate
        {
            // Once the puzzle is solved, OK just closes the detail instead of checking again.
            if (!UserData.GetFlag("R2BarrelQuestClear"))
            {
                AnswerCheck();
            }
            else
            {
                gameManager.HideDetail();
            }
        });

        Reset();

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {

    }

    private void Reset()
    {
        // Starts at 1 because the panels are named Panel_1 to Panel_9. With length 10 the loop
        // runs 9 times.
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = false;
            //Barrel_Off
            roomGO["Panel_" + i].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Barrel_Off");
        }
        isEqual = true;
    }

    private void OnClickPanel(int buttonNumber)
    {
        Sound.PlaySE("pyoko", 1f);
        // Toggles the panel. Tapping panel 6 twice leaves answer[6] false and the Barrel_Off
        // sprite showing.
        if (!answer[buttonNumber])
        {
            answer[buttonNumber] = true;
            roomGO["Panel_" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Barrel_On");
        }
        else
        {
            answer[buttonNumber] = false;
            roomGO["Panel_" + buttonNumber].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Barrel_Off");
        }
        Debug.Log("Button\n" + buttonNumber);
    }

    private void AnswerCheck()
    {
        // Compares all ten entries. Example: panels 1, 6 and 8 on passes, but adding panel 2 fails
        // at index 2 and stops the loop there.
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
            // On a wrong answer every panel is turned off, so the player must rebuild the pattern
            // from scratch.
            Reset();
        }
        else
        {
            UserData.SetFlag("R2BarrelQuestClear", true);
            gameManager.ShowTapText("QuestClear");
            ChangeImagesByFlag();
        }
    }
}
