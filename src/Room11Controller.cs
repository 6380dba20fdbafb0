/*
 * Sets up room 11, the deck with the switch, cannon, boat, hole and boss. Object visibility
 * follows a chain of UserData flags. Using the rod in the switch box shows SwitchOff, and pulling
 * the lever shows SwitchOn and the cannon animation. Using the match on the cannon plays a clear
 * or game-over animation. DeckCannonAnimationController's clear hook then sets UseItemMatch and
 * calls AnimationClearAfter, which reruns ChangeImagesByFlag to show the cannon's after object.
 * Tapping the boat sets GameClear and loads "MangaScene".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Room11Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        // ObjectController fills ObjectGO from this layout's objects, and roomGO lookups by name
        // below depend on it.
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // For Japanese, no atlas is loaded and the speech-bubble and game-over sprites stay as
        // placed in the scene.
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

        gameManager.SetArrow("L");
        ClickEvent.SetOnClickEvent(roomGO["SwitchBox"], delegate
        {
            if (gameManager.isAnimation) return;
            gameManager.ShowDetail("SwitchBox");
        });
        ClickEvent.SetOnClickEvent(roomGO["Cannon"], delegate
        {
            if (gameManager.isAnimation) return;
            UseItemMatch();
        });
        ClickEvent.SetOnClickEvent(roomGO["Boat"], delegate
        {
            if (gameManager.isAnimation) return;
            OnClickBoat();
        });
        // This handler has no isAnimation check. It shows the hole text only until the lever has
        // been pulled.
        ClickEvent.SetOnClickEvent(roomGO["Hole"], delegate
        {
            if (UserData.GetFlag("OnClickLever")) return;
            gameManager.ShowTapText("OnClickHole");
        });
        // Has no isAnimation or flag check, so the text shows on any tap while BossAfter is
        // active.
        ClickEvent.SetOnClickEvent(roomGO["BossAfter"], delegate
        {
            gameManager.ShowTapText("OnClickBossCatR10");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void SetImageOverseas()
    {
        roomGO["Fukidashi"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Room11_Boss_Fukidashi");
        roomGO["FukidashiAfter"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Room11_Boss_Fukidashi");
        roomGO["GameOverImage"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("GameOverImage");
    }

    private void ChangeImagesByFlag()
    {
        // The checks run in story order, so later flags override earlier ones. With all three set,
        // SwitchOn and DeckCannonAfterObject are shown, and SwitchOff and DeckCannonAnimation are
        // hidden.
        if (UserData.GetFlag("UseItemIronRod"))
        {
            roomGO["SwitchOff"].SetActive(true);
        }
        if (UserData.GetFlag("OnClickLever"))
        {
            roomGO["SwitchOff"].SetActive(false);
            roomGO["SwitchOn"].SetActive(true);
            roomGO["DeckCannonBeforeObject"].SetActive(false);
            roomGO["DeckCannonAnimation"].SetActive(true);
        }
        if (UserData.GetFlag("UseItemMatch"))
        {
            roomGO["DeckCannonAnimation"].SetActive(false);
            roomGO["DeckCannonAfterObject"].SetActive(true);
        }
    }
    /// <summary>
    /// Item 4 stays in the bag either way: UseItem(false) clears the selection but empties no slot.
    /// Whether the cannon plays the clear or the game-over animation depends on the room-2 barrel
    /// puzzle being solved.
    /// </summary>
    private void UseItemMatch()
    {
        // Any other item, or none, shows the cannon text and does not touch the animator.
        if (UserData.selectedItem != 4)
        {
            gameManager.ShowTapText("OnClickCannonR10");
            return;
        }
        gameManager.UseItem(false);
        // The barrel puzzle in room 2 decides the result: unsolved plays the "GameOver" trigger,
        // solved plays "Clear".
        if (!UserData.GetFlag("R2BarrelQuestClear"))
        {
            roomGO["DeckCannonAnimation"].GetComponent<Animator>().SetTrigger("GameOver");
        }
        else
        {
            roomGO["DeckCannonAnimation"].GetComponent<Animator>().SetTrigger("Clear");
        }
    }

    private void OnClickBoat()
    {
        // Sets GameClear before the scene change. The boat handler checks no flag besides
        // isAnimation.
        UserData.SetFlag("GameClear", true);
        LayoutController.ChangeScene("MangaScene");
    }
    /// <summary>
    /// Public so that DeckCannonAnimationController can call it after setting UseItemMatch.
    /// </summary>
    public void AnimationClearAfter()
    {
        ChangeImagesByFlag();
    }
}
