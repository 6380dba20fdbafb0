/*
 * Shows the sign detail. On non-Japanese settings it first loads a localized atlas and swaps in
 * the sign sprite. It then wires the close button and marks the game as being in a detail view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class DetailSignController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    private AtlasSprite atlasSprite;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // For Japanese, atlasSprite stays null and SetImageOverseas is not called, so the sign
        // keeps its scene sprite. Any language other than Japanese or English falls through to the
        // Chinese atlas.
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

        // Detail views pass an empty string here, while room views pass a direction letter.
        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], delegate
        {
            gameManager.HideDetail();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void SetImageOverseas()
    {
        // Uses the same sprite name for English and Chinese. Only the atlas path chooses the
        // language.
        roomGO["Sign"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Sign_Sign");
    }

    private void ChangeImagesByFlag()
    {

    }

}
