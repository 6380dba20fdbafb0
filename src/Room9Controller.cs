/*
 * Sets up the room holding the box, photo, diary, table and corkscrew. Tapping the first four
 * opens their close-up through GameManager, and tapping the corkscrew tries to add it to the
 * inventory. ChangeImagesByFlag reads the same bread flags as the table close-up, so the room
 * shows the bread state set there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room9Controller : LayoutController
{
    private GameManager gameManager;

    /// <summary>
    /// Static and shared across instances. Each activation replaces it.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    //開始処理
    public override IEnumerator OnActiveLayout()
    {
        // Marks the player as out of any detail view. DetailTableController sets this to true.
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //ゲーム開始前の処理
        gameManager.SetArrow("B");

        //クリック判定
        ClickEvent.SetOnClickEvent(roomGO["Box"], () => gameManager.ShowDetail("Box"));
        ClickEvent.SetOnClickEvent(roomGO["Photo"], () => gameManager.ShowDetail("Photo"));
        ClickEvent.SetOnClickEvent(roomGO["Diary"], () => gameManager.ShowDetail("Diary"));
        // The object named TableSet opens the detail keyed Table.
        ClickEvent.SetOnClickEvent(roomGO["TableSet"], () => gameManager.ShowDetail("Table"));

        ClickEvent.SetOnClickEvent(roomGO["Corkscrew"], () => GetItemCorkscrew());



        //オブジェクトのフラグによって表示を変更するメソッド
        ChangeImagesByFlag();

        yield return null;
    }

    //条件により表示される画像
    private void ChangeImagesByFlag()
    {
        //コルクスクリュー
        if (UserData.GetFlag("GetItemCorkscrew"))
        {
            roomGO["Corkscrew"].SetActive(false);
        }

        //パン、キャットアニメなど
        if (UserData.GetFlag("OnClickCatAnimation"))
        {
            // The room's copies of the bread follow the flags set in the close-up, so a swap made
            // there also shows here.
            roomGO["Bread1"].SetActive(false);
            roomGO["Bread2"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemBread"))
        {
            roomGO["Bread2"].SetActive(false);
        }

    }

    //コルクスクリュー取得時
    private void GetItemCorkscrew()
    {
        // With a full inventory only the notice is shown, and the corkscrew stays in place.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }

        // Adds item 6 before setting the flag, so ChangeImagesByFlag then hides the corkscrew.
        gameManager.GetItem(6);
        UserData.SetFlag("GetItemCorkscrew", true);
        
        gameManager.ShowTapText("GetItemCorkscrew");
        ChangeImagesByFlag();
    }
}
