/*
 * Sets up room 10 when its layout becomes active. It localizes the sign and game-over sprites for
 * non-Japanese settings and sets the arrow to "R". It then wires the stairs, sign, box, bird and
 * white cat. Each tap handler returns early while GameManager.isAnimation is set. The box opens
 * one of two details depending on R10BoxQuestClear, and giving item 5 to the bird starts its
 * GameOver animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class Room10Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    public override IEnumerator OnActiveLayout()
    {
        // Marks this as a room view, not a detail view. The Detail controllers set this to true.
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // For Japanese, nothing is loaded and atlasSprite stays null. Every other language except
        // English uses the Chinese atlas.
        if (Initializer.language == "Japanese")
        {

        }
        else if (Initializer.language == "English")
        {
            atlasSprite = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");

            SetImageOverseas();
        }
        else
        {
            atlasSprite = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");

            SetImageOverseas();
        }

        gameManager.SetArrow("R");
        ClickEvent.SetOnClickEvent(roomGO["Stairs"], delegate
        {
            if (gameManager.isAnimation) return;
            // The room number is stored in UserData before ChangeRoom, so the move to room 6 is
            // kept as the current room.
            UserData.nowRoomNumber = 6;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        });
        ClickEvent.SetOnClickEvent(roomGO["Sign"], delegate
        {
            if (gameManager.isAnimation) return;
            gameManager.ShowDetail("Sign");
        });
        ClickEvent.SetOnClickEvent(roomGO["Box"], delegate
        {
            if (gameManager.isAnimation) return;
            // Until the box quest is solved, the puzzle detail opens. After that, the box contents
            // open instead.
            if (!UserData.GetFlag("R10BoxQuestClear"))
            {
                gameManager.ShowDetail("BoxMystery");
            }
            else
            {
                gameManager.ShowDetail("InTheBox");
            }
        });
        ClickEvent.SetOnClickEvent(roomGO["Bird1"], delegate
        {
            if (gameManager.isAnimation) return;
            UseItemBread();
        });
        ClickEvent.SetOnClickEvent(roomGO["WhiteCatBack"], delegate
        {
            if (gameManager.isAnimation) return;
            gameManager.ShowTapText("OnClickWhiteCatR10");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void SetImageOverseas()
    {
        roomGO["Sign"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Room10_sign");
        roomGO["GameOverImage"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("GameOverImage");
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("R10BoxQuestClear"))
        {
            // Hides the lid once the box quest is solved, to match the "InTheBox" detail that the
            // box now opens.
            roomGO["Boxlid"].SetActive(false);
        }
    }

    private void UseItemBread()
    {
        // Any item other than 5, or no item, only shows the seagull text.
        if (UserData.selectedItem != 5)
        {
            gameManager.ShowTapText("OnClickSeagull");
            return;
        }
        gameManager.UseItem(false);
        // The white cat is hidden before the trigger fires, and its tap text can no longer be
        // reached while it is inactive.
        roomGO["WhiteCatBack"].SetActive(false);
        roomGO["BirdAnimation"].GetComponent<Animator>().SetTrigger("GameOver");
    }
}
