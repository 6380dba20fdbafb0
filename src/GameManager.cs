/*
 * Runs the room-exploration game screen. When the layout activates, it collects named UI objects,
 * wires the item-bag buttons, keeps or resets the current room, and may show an interstitial ad.
 * Rooms, details and popups are prefabs loaded from Resources by path and parented under the room,
 * detail and popup containers, replacing the previous children. Item state lives in UserData:
 * numbered slots 1 to maxItemCount hold item numbers (0 means empty), alongside an ItemCount
 * tally, an ItemMax flag and selectedItem. Navigation and hint buttons share a 0.7-second lock
 * through the static isPushReload, and they also refuse input while an animation or blackout runs.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : LayoutController
{
    public GameObject room;
    public GameObject detail;
    public GameObject popup;

    /// <summary>
    /// OnActiveLayout reads indices 1 to maxItemCount, so the array needs at least maxItemCount + 1
    /// entries; index 0 is never wired.
    /// </summary>
    public Button[] itemButton;

    public ItemSetting itemSetting;
    ItemSettingBase itemData;

    public TapTextSetting tapTextSetting;
    public TapTextSettingBase tapTextData;
    TMPro.TextMeshProUGUI tapTM;
    
    /// <summary>
    /// Map from object name to GameObject, filled from ObjectController after scanning CanvasUI;
    /// every lookup by a name that is not present throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    /// <summary>
    /// While true, the item bag and the hint and arrow buttons ignore taps.
    /// </summary>
    public bool isAnimation;

    //アイテム数
    private int itemCount;

    /// <summary>
    /// The item the GetItem popup shows; set just before OpenPopup in both GetItem and
    /// OnClickItemBag.
    /// </summary>
    public int popItemNumber;

    /// <summary>
    /// Static, so the input lock outlives and is shared by instances; each button handler sets it
    /// and Update clears it.
    /// </summary>
    public static bool isPushReload = false;
    /// <summary>
    /// Countdown in seconds for the input lock; it is reset to 0.7 whenever the lock is released.
    /// </summary>
    float pastTime = 0.7f;

    int maxItemCount = 6;

    /// <summary>
    /// GO must be filled before tapTM and the slot objects are looked up, and FirstRoom must run
    /// before SetRoom because SetRoom builds the room from UserData.nowRoomNumber.
    /// </summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.SetFlag("GameStart", true);

        Sound.StopAllSound();
        Sound.PlayBGM("game");

        ObjectController.GetAllGameObject(GameObject.Find("CanvasUI"));
        GO = ObjectController.ObjectGO;

        tapTM = GO["Text"].GetComponent<TMPro.TextMeshProUGUI>();
        //ボタンのイベントを登録
        for (int i = 1; i <= maxItemCount; i++)
        {
            AddButtonEvent(itemButton[i], i);
        }

        //チュートリアル判定
        if (!UserData.GetFlag("TutorialFinish"))
        {
            OpenPopupTutorial();
        }

        //ヒントから戻ってきた時の処理
        FirstRoom();

        //部屋を初期化
        SetRoom();

        //アイテムを初期化
        SetItemBagImage();

        // Fires only when the hint counter exactly equals GameAdManager.InstCounter, then restarts
        // the counter at 0.
        if (UserData.GetInt("showHintCount") == GameAdManager.InstCounter)
        {
            GameAdManager.Instance.ShowInterstitial();
            UserData.SetInt("showHintCount",0);
        }

        // GameOverManager decrements PausedCount each time the game-over screen opens, so this
        // check compares against whatever balance that leaves.
        if (UserData.GetInt("PausedCount") == 2)
        {
            GameAdManager.Instance.ShowInterstitial();
            UserData.SetInt("PausedCount", 0);
        }
        yield return null;
    }

    /// <summary>
    /// Releases the input lock once 0.7 s of frame time has passed; at 60 fps, with deltaTime near
    /// 0.0167, that takes about 42 frames.
    /// </summary>
    void Update()
    {
        if (isPushReload)
        {
            pastTime -= Time.deltaTime;

            if (pastTime < 0.0f)
            {
                pastTime = 0.7f;
                isPushReload = false;
            } 
        } 
    }


    /// <summary>
    /// Keeps the saved room when returning from the hint screen or a game-over continue, clearing
    /// whichever flag it consumed; otherwise starts at room 1. IsHint is checked first, so if both
    /// flags are set, GameOverContinue stays set for the next entry.
    /// </summary>
    private void FirstRoom()
    {
        //ヒントから戻ってきたかどうかの判定
        if (UserData.GetFlag("IsHint"))
        {
            //ヒントから戻ってきたフラグリセット
            UserData.SetFlag("IsHint", false);
            //元の部屋に戻る
            return;

        } else if ( UserData.GetFlag("GameOverContinue"))
        {
            //ゲームオーバーから戻ってきたフラグリセット
            UserData.SetFlag("GameOverContinue", false);
            return;
        } else {
            UserData.nowRoomNumber = 1;
        }
    }



    void SetRoom()
    {
        // Room 3, for example, loads "Prefabs/Room3/Room3".
        var obj = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Room" + UserData.nowRoomNumber)) as GameObject;

        obj.transform.SetParent(room.transform, false);
    }

    public void ChangeRoom(int _roomNumber)
    {
        // The swap runs inside the callback given to BlackOutController.ToBlack, and that callback
        // ends with FromBlack.
        BlackOutController.ToBlack(delegate
            {
                // childCount is cached in i and the index is never shifted, because Destroy takes
                // effect at the end of the frame, so GetChild(j) stays valid for the whole loop.
                for (int i = room.transform.childCount, j = 0; j < i; j++)
                {
                    var child = room.transform.GetChild(j);
                    Destroy(child.gameObject);
                }

                UserData.nowRoomNumber = _roomNumber;

                SetRoom();

                BlackOutController.FromBlack();
            }
        );
    }


    /// <summary>
    /// In room 2, for example, "Desk" loads "Prefabs/Room2/Detail_Desk". UserData.isDetail is not
    /// set here; HideDetail clears it.
    /// </summary>
    public void ShowDetail(string _detailName)
    {

        BlackOutController.ToBlack(delegate
            {
                for (int i = detail.transform.childCount, j = 0; j < i; j++)
                {
                    var child = detail.transform.GetChild(j);
                    Destroy(child.gameObject);
                }

                var obj = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Detail_" + _detailName)) as GameObject;

                obj.transform.SetParent(detail.transform, false);

                BlackOutController.FromBlack();
            }
        );
    }


    public void HideDetail()
    {
        // Removes the detail view at once rather than behind the blackout, then ChangeRoom
        // rebuilds the current room.
        for (int i = detail.transform.childCount, j = 0; j < i; j++)
        {
            var child = detail.transform.GetChild(j);
            Destroy(child.gameObject);
        }

        ChangeRoom(UserData.nowRoomNumber);
        UserData.isDetail = false;
        HideTapText();
    }

    /// <summary>
    /// Each code chooses which of the Left, Right and Down buttons show, for example "BL" shows
    /// Left and Down. In room mode an unknown code, including the default "", leaves all three
    /// unchanged. In detail mode every code except "N" shows only Down. ArrowButton is activated in
    /// every case.
    /// </summary>
    public void SetArrow(string _arrow = "")
    {
        if(!UserData.isDetail){
            
            switch (_arrow)
            {
                case "L":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;

                case "R":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(false);
                    break;

                case "LR":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(false);
                    break;

                case "BL":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;

                case "BR":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(true);
                    break;

                case "A":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(true);
                    break;

                case "B":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;

                case "N":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;
            }
        }
        else
        {
            switch (_arrow)
            {
                case "N":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;

                default:
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;

            }

        }
        GO["ArrowButton"].SetActive(true);
    }

    /* アイテム管理はここから */

    //調べる場所からアイテムを取得、アイテムNoを取得状態へ
    public void GetItem(int _itemNumber)
    {
        //取得したアイテムの表示用
        //アイテム表示
        //アイテムを登録
        popItemNumber = _itemNumber;
        // Stores the item in the first empty slot and then stops. If every slot is full, nothing
        // is stored, no popup opens and ItemCount stays the same, but popItemNumber has already
        // been updated.
        for (int i = 1; i <= maxItemCount; i++) {
            if (UserData.GetItemNumber(i) == 0)
            {
                UserData.SetItemNumber(i, _itemNumber);
                itemCount = UserData.GetInt("ItemCount");
                itemCount += 1;
                UserData.SetInt("ItemCount", itemCount);

                //ポップアップを開く
                OpenPopup();
                //アイテムを表示
                SetItemBagImage();

                break;
            }
        }
        // ItemMax is set once the tally reaches 6, for example after the sixth item fills the last
        // empty slot.
        if (UserData.GetInt("ItemCount") == maxItemCount)
        {
            //フラグ渡し
            UserData.SetFlag("ItemMax", true);
        }
    }

    public void IsItemMax()
    {
        // Only shows the full-bag popup; it changes no item state.
        var obj = Instantiate(Resources.Load("Prefabs/Popup/Popup_ItemMax")) as GameObject;
        obj.transform.SetParent(popup.transform, false);
    }

    //アイテムを使う。
    //引数、自動でアイテム個数消える場合: true , しない場合: false
    public void UseItem(bool lostItem = false)
    {
        // With nothing selected, the call does nothing at all, not even clearing ItemMax.
        if (UserData.selectedItem == (int)ItemData.ItemNumber.NULL)
        {
            return;
        }

        //取得済みアイテムの場合、取得状態を解除
        for (int i = 1; i <= maxItemCount; i++)
        {
            // The slot is emptied only when lostItem is true; in either case ItemMax is cleared,
            // the selection is reset and the bag is redrawn.
            if (UserData.selectedItem == UserData.GetItemNumber(i) && lostItem)
            {
                UserData.SetItemNumber(i, 0);
                itemCount = UserData.GetInt("ItemCount");
                itemCount -= 1;
                UserData.SetInt("ItemCount", itemCount);
                break;
            }
        }

        //もしitemMaxフラグをつけていれば、その場合アイテムが入る隙間ができるので外す。
        UserData.SetFlag("ItemMax", false);

        //アイテムバッグを未選択に
        UserData.selectedItem = 0;

        SetItemBagImage();
    }

    /* 消失処理 */
    public void LostItem(int itemNumber)
    {
        // Removes the first slot holding itemNumber whether or not it is selected; if no slot
        // holds it, the count is unchanged but the selection is still cleared.
        for (int i = 1; i <= maxItemCount; i++)
        {
            if (itemNumber == UserData.GetItemNumber(i))
            {
                UserData.SetItemNumber(i, 0);
                itemCount = UserData.GetInt("ItemCount");
                itemCount -= 1;
                UserData.SetInt("ItemCount", itemCount);
                break;
            }
        }

        //もしitemMaxフラグをつけていれば、その場合アイテムが入る隙間ができるので外す。
        UserData.SetFlag("ItemMax", false);

        //アイテムバッグを未選択に
        UserData.selectedItem = 0;

        SetItemBagImage();
    }

    /* アイテム画像 */
    void SetItemBagImage()
    {
        for (int i = 1; i <= maxItemCount; i++)
        {
            //Itemを持っていなければこのスロットを無効化
            if (UserData.GetItemNumber(i) == 0)
            {
                // Empty slots hide both the item image and its selection frame.
                GO["Item_" + i].SetActive(false);
                GO["ItemSelect_" + i].SetActive(false);
                continue;
            }

            //アイテムを登録
            GO["Item_" + i].GetComponent<Image>().sprite = itemSetting.itemSP[UserData.GetItemNumber(i)];
            GO["Item_" + i].GetComponent<Image>().SetNativeSize();
            GO["Item_" + i].SetActive(true);

            // Any slot whose item equals selectedItem shows its frame.
            if(UserData.GetItemNumber(i) == UserData.selectedItem)
            {
                GO["ItemSelect_" + i].SetActive(true);
            } else
            {
                GO["ItemSelect_" + i].SetActive(false);
            }
        }
    }

    void AddButtonEvent(Button _button, int _buttonNumber)
    {
        // Each call captures its own _buttonNumber, so every listener opens its own slot; calling
        // this again for the same button adds a second listener.
        _button.onClick.AddListener(() => OnClickItemBag(_buttonNumber));
    }

    /* アイテムをクリックしたとき */
    void OnClickItemBag(int _buttonNumber)
    {
        //演出中はアクションしない。
        if (isAnimation) { return; }
        //アイテムがないときはアクションしない。
        if (UserData.GetItemNumber(_buttonNumber) == (int)ItemData.ItemNumber.NULL) { return; }

        // The first tap on an item selects it; a second tap on the already-selected item opens its
        // popup with that item.
        itemData = itemSetting.GetItemData(UserData.GetItemNumber(_buttonNumber));
        //タップしたアイテムすでに選んでいるアイテムの場合ポップアップを開く
        if (UserData.GetItemNumber(_buttonNumber) == UserData.selectedItem) {
            popItemNumber = UserData.selectedItem;
            //ポップアップを開く
            OpenPopup();
        }
        else {
            //違うアイテムの場合アイテム選択を切り替える。
            UserData.selectedItem = UserData.GetItemNumber(_buttonNumber);
        }

        SetItemBagImage();
    }

    public void OpenPopup()
    {
        // Clears existing popups first, so only one item popup is shown at a time.
        HidePopup();

        var obj = Instantiate(Resources.Load("Prefabs/Popup/Popup_GetItem")) as GameObject;
        obj.transform.SetParent(popup.transform, false);
    }

    public void OpenPopupTutorial()
    {
        // Unlike OpenPopup, existing popups are left in place.
        var obj = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
        obj.transform.SetParent(popup.transform, false);
    }

    public void HidePopup()
    {
        // Same cached-count deletion as in ChangeRoom, relying on deferred Destroy.
        for (int i = popup.transform.childCount, j = 0; j < i; j++)
        {
            var child = popup.transform.GetChild(j);
            Destroy(child.gameObject);
        }
    }

    public void ShowTapText(string _textId)
    {
        tapTextData = tapTextSetting.GetTapTextData(_textId);

        // Text and sound are independent: an entry with empty text plays only its sound and leaves
        // the text area as it was.
        if (tapTextData.text != string.Empty)
        {
            tapTM.text = tapTextData.text;
            GO["TextArea"].SetActive(true);
        }

        if (tapTextData.se != string.Empty)
        {
            Sound.PlaySE(tapTextData.se);
        }
    }

    public void HideTapText()
    {
        // When no text is shown, popups are left alone too.
        if (!GO["TextArea"].activeSelf)
        {
            return;
        }

        // Closing the text also destroys any open popup.
        HidePopup();
        GO["TextArea"].SetActive(false);
    }

    public void SetGameOver()
    {
        ChangeScene("GameOverScene");
    }

    public void OnClickHintButton()
    {
        // Each guard returns before the lock is taken, so a refused tap does not start the 0.7 s
        // lock.
        if (isPushReload) { return; }
        if (isAnimation) { return; }
        if (BlackOutController.isBlackOuting)
        {
            return;
        }     

        isPushReload = true;
        Sound.PlaySE("pyoko");

        ChangeScene("HintScene");
    }

    public void OnClickLeftButton()
    {
        if (isPushReload) { return; }
        if (isAnimation) { return; }
        if (BlackOutController.isBlackOuting)
        {
            return;
        }

        isPushReload = true;
        Sound.PlaySE("pyoko");
        // The room number moves by one with no check, so the result must match an existing
        // "Prefabs/RoomN/RoomN" path.
        UserData.nowRoomNumber--;
        ChangeRoom(UserData.nowRoomNumber);
    }
        
    public void OnClickRightButton()
    {
        if (isPushReload) { return; }
        if (isAnimation) { return; }
        if (BlackOutController.isBlackOuting)
        {
            return;
        }

        isPushReload = true;
        Sound.PlaySE("pyoko");
        // Mirrors the left button, moving the room number up by one.
        UserData.nowRoomNumber++;
        ChangeRoom(UserData.nowRoomNumber);
    }
    

    public void OnClickDownButton()
    {
        if (isPushReload) { return; }
        if (isAnimation) { return; }
        if (BlackOutController.isBlackOuting)
        {
            return;
        }

        isPushReload = true;
        Sound.PlaySE("pyoko");

        if (UserData.isDetail)
        {
            HideDetail();
        }else{
            // Down maps room 3 to 1, room 5 to 4 and room 9 to 7; any other room keeps its number,
            // so ChangeRoom reloads the same room.
            switch(UserData.nowRoomNumber){
                case 3: UserData.nowRoomNumber = 1; break;
                case 5: UserData.nowRoomNumber = 4; break;
                case 9: UserData.nowRoomNumber = 7; break;
            }
            ChangeRoom(UserData.nowRoomNumber);
        }
    }

}
