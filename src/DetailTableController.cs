/*
 * Runs the bread close-up view. It binds click handlers to the close button and the bread objects,
 * then leads the player through a flag-driven sequence. Tapping the bread fades in a cat
 * animation, tapping the animation fades it out and swaps the bread image, and tapping the second
 * bread adds it to the inventory. Progress is kept in UserData flags, so ChangeImagesByFlag
 * rebuilds the same visibility each time the view is activated.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DetailTableController : LayoutController
{
    private GameManager gameManager;
    private AtlasSprite atlasSprite;
    SpriteRenderer breadAnimSR;
    SpriteRenderer breadTextSR;

    /// <summary>
    /// Static, so every instance shares it. OnActiveLayout replaces it on each activation.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    //開始処理
    public override IEnumerator OnActiveLayout()
    {
        // Marks the player as inside a detail view. Room9Controller sets this back to false.
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //ローカライズ
        if (Initializer.language == "Japanese")
        {
            //Do nothing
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


        //ゲーム開始前の処理
        gameManager.SetArrow("");


        //クリック判定

        //Batsu
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());

        // Bread1 starts the animation, BreadAnim ends it and Bread2 is the collectable item.
        ClickEvent.SetOnClickEvent(roomGO["Bread1"], () => OnClickBread());

        ClickEvent.SetOnClickEvent(roomGO["BreadAnim"], () => OnClickBreadAnim());

        ClickEvent.SetOnClickEvent(roomGO["Bread2"], () => GetItemBread());



        //最初にフラグにより描画を変更

        ChangeImagesByFlag();

        yield return null;
    }

    //海外画像取得
    private void SetImageOverseas()
    {
        roomGO["BreadAnimText"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("BreadAnimText");

    }


    //条件により表示される画像

    //パン、アニメなど
    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("OnClickCatAnimation"))
        {
            roomGO["Bread1"].SetActive(false);
            roomGO["Bread2"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemBread"))
        {
            roomGO["Bread2"].SetActive(false);
        }
    }


    //パンをクリックしたとき
    private void OnClickBread()
    {
        Sound.StopBGM(0.5f);
        Sound.PlaySE("Katudon");

        //フラグ
        UserData.SetFlag("OnClickCatAnimation", true);

        //伸びをするネコのアニメのスタート
        gameManager.SetArrow("N");
        roomGO["CatAnimation"].SetActive(true);

        // The renderers are cached here so OnClickBreadAnim can fade the same ones out. That
        // handler relies on this method having run first.
        breadAnimSR = roomGO["BreadAnim"].GetComponent<SpriteRenderer>();
        breadTextSR = roomGO["BreadAnimText"].GetComponent<SpriteRenderer>();

        //Catアニメまで消えている状態、ゆっくりフェードイン
        breadAnimSR.DOFade(1f, 1f);
        // Both fades take one second to reach full opacity.
        breadTextSR.DOFade(1f, 1f);
    }

    //一回タップ
    private void OnClickBreadAnim()
    {

        breadAnimSR.DOFade(0f, 1f);
        breadTextSR.DOFade(0f, 1f);

        // OnClickBread has already set OnClickCatAnimation, so this call hides Bread1 and shows
        // Bread2 while the animation fades.
        ChangeImagesByFlag();
        // The 1.2-second delay outlasts the one-second fade-out, so CatAnimation is deactivated
        // only after both sprites are transparent.
        Invoke(nameof(FadeAfter), 1.2f);
    }

    //2回タップ時に実行する処理
    private void FadeAfter()
    {
        // Ends the sequence. It hides the animation, clears the arrow and restarts the game BGM
        // that OnClickBread stopped.
        roomGO["CatAnimation"].SetActive(false);
        gameManager.SetArrow("");
        Sound.PlayBGM("game");

    }

    //パンゲット時
    private void GetItemBread()
    {
        // With a full inventory only the notice is shown. No flag changes, so Bread2 stays visible
        // and can be tapped again.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }

        // Adds item 5 before setting the flag, so the following ChangeImagesByFlag hides Bread2.
        gameManager.GetItem(5);
        UserData.SetFlag("GetItemBread", true);                       // アイテム取得済みフラグ

        gameManager.ShowTapText("GetItemBread");
        ChangeImagesByFlag();
    }
}
