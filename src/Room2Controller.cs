/*
 * Sets up room 2, which holds the barrel puzzle and the boss cat. On non-Japanese settings it
 * localizes both speech bubbles. It wires the barrel to its detail until R2BarrelQuestClear is
 * set, and the boss cat to a hint until its scene has played. After applying flag-driven
 * visibility and waiting one frame, it starts the boss cat "Move" animation once, on the first
 * visit after the barrel is solved. ShowBossCatAnimation records that the animation has started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class Room2Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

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
        ClickEvent.SetOnClickEvent(roomGO["Barrel"], delegate
        {
            // Once the barrel is solved, the barrel no longer opens its detail.
            if (UserData.GetFlag("R2BarrelQuestClear")) return;
            gameManager.ShowDetail("Barrel");
        });
        ClickEvent.SetOnClickEvent(roomGO["BossCatBody"], delegate
        {
            // The hint shows only before the boss cat animation has been started.
            if (UserData.GetFlag("ShowBossCatAnimation")) return;
            gameManager.ShowTapText("QuestClearBefore");
        });

        ChangeImagesByFlag();
        yield return null;
        // Runs on the first activation after the barrel is solved. Setting ShowBossCatAnimation
        // right after the trigger stops it from firing again. The after-state objects appear
        // through ChangeImagesByFlag on later activations.
        if (UserData.GetFlag("R2BarrelQuestClear") && !UserData.GetFlag("ShowBossCatAnimation"))
        {
            roomGO["BossCatBody"].GetComponent<Animator>().SetTrigger("Move");
            UserData.SetFlag("ShowBossCatAnimation", true);
        }
        yield return null;
    }

    private void SetImageOverseas()
    {
        
        roomGO["Fukidashi"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Room2_Fukidashi");
        roomGO["FukidashiAfter"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Room2_Fukidashi");
    }

    private void ChangeImagesByFlag()
    {
        // Solving the barrel moves the sword from the floor to the barrel.
        if(UserData.GetFlag("R2BarrelQuestClear")){
            roomGO["FloorSword"].SetActive(false);
            roomGO["BarrelSword"].SetActive(true);
        }
        // Swaps the boss cat's body, face and shadow objects and shows the speech bubble. This
        // only applies when the layout activates after the animation flag is set.
        if(UserData.GetFlag("ShowBossCatAnimation")){
            roomGO["BossCatBody"].SetActive(false);
            roomGO["BossCatBodyAfter"].SetActive(true);
            roomGO["BossCatFace1"].SetActive(false);
            roomGO["BossCatShadow"].SetActive(true);
            roomGO["Fukidashi"].SetActive(true);
        }
    }


}
