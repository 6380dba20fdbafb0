/*
 * Sets up room 7. The dirty pillar opens a close-up, the locked door needs the key (item 3) once
 * and then leads to room 9, and the cannon takes a match (item 4) to start the game-over
 * animation. Every handler returns early while gameManager.isAnimation is true, so nothing reacts
 * during that animation. Once OnClickLever is set, the cannon is hidden and the pillar is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Room7Controller : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;
    AtlasSprite atlasSprite;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Only non-Japanese languages load an atlas and replace the game-over image; Japanese
        // keeps the layout's own sprite.
        if(Initializer.language == "Japanese")
        {

        }
        else if(Initializer.language == "English")
        {
            atlasSprite = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");
            SetImageOverseas();
        }
        else
        {
            atlasSprite = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");
            SetImageOverseas();
        }

        gameManager.SetArrow("LR");

        ClickEvent.SetOnClickEvent(roomGO["PillarDirt"], () =>
        {
            if (gameManager.isAnimation) return;
            gameManager.ShowDetail("PillarMark");
        });
        ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () =>
        {
            if (gameManager.isAnimation) return; 
            // After the first successful key use sets UseItemKey, every later tap goes straight to
            // room 9.
            if (!UserData.GetFlag("UseItemKey"))
            {
                UseItemKey();
            }
            else
            {
                UserData.nowRoomNumber = 9;
                gameManager.ChangeRoom(UserData.nowRoomNumber);
            }
        });
        ClickEvent.SetOnClickEvent(roomGO["Cannon"], () =>
        {
            if (gameManager.isAnimation) return;       
            UseItemMatch(); 
        });

        ChangeImagesByFlag();

        yield return null;
    }
    void SetImageOverseas()
    {
        roomGO["GameOverImage"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("GameOverImage");
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("OnClickLever"))
        {
            roomGO["Cannon"].SetActive(false);
            roomGO["Pillar"].SetActive(true);
        }
    }

    void UseItemKey()
    {
        // Any selection other than item 3 only shows the closed-door text.
        if (UserData.selectedItem != 3)
        {
            gameManager.ShowTapText("OnClickDoorClose");
            return;
        }
        gameManager.UseItem(true);
        UserData.SetFlag("UseItemKey", true);
        gameManager.ShowTapText("KeyOpen");
        ChangeImagesByFlag();
    }
    void UseItemMatch()
    {
        if (UserData.selectedItem != 4)
        {
            gameManager.ShowTapText("OnClickCannonR7");
            return;
        }
        // UseItem is passed false here, unlike the other item uses, and no flag is set, so the
        // cannon stays in place.
        gameManager.UseItem(false);
        // The GameOver trigger starts the Animator on CannonAnimation, which is the sequence that
        // sets and clears isAnimation.
        roomGO["CannonAnimation"].GetComponent<Animator>().SetTrigger("GameOver");

    }

}
