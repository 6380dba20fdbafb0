/*
 * Runs the hint screen: on activation it scans the canvas into the GO lookup, counts the visit,
 * swaps in localized button art for non-Japanese languages and builds the first page of the hint
 * list. A row click either opens an unlocked hint or shows the movie popup; Update then waits for
 * GameAdManager.iswatched to turn true, and MovieFinishAction saves the unlock flag and shows the
 * matching panel. HintOpen_N unlocks the first hint of hint N and LastHintOpen_N the second, both
 * stored through UserData, while showHintNumber carries N from the click to the panel. Each Show
 * method that switches panels leaves just one of HintList, HintFirst and HintLast active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ヒント画面のManager
/// </summary>
public class HintManager : LayoutController
{
    /// <summary>
    /// Japanese-art atlas, loaded in every language because SetList takes the opened-row background
    /// from it.
    /// </summary>
    private AtlasSprite atlasSprite;
    /// <summary>
    /// Localized atlas, loaded only in the non-Japanese branches; it stays null for Japanese, where
    /// SetImageOverseas is not called.
    /// </summary>
    private AtlasSprite overSeasAtlasSprite;
    /// <summary>
    /// Last entry fetched by SetFirstHint or SetLastHint; each of them overwrites it using
    /// showHintNumber.
    /// </summary>
    private HintSettingBase hintData;
    private HintSetting hintSetting;
    /// <summary>
    /// Set once in OnActiveLayout from hintCount and maxList; SetArrowButton compares page against
    /// it.
    /// </summary>
    private int maxPage;
    /// <summary>
    /// 現在開いているヒントの番号
    /// </summary>
    public int showHintNumber = 0;
    /// <summary>
    /// Parent under which every popup prefab of this screen is instantiated.
    /// </summary>
    public GameObject popup;
    /// <summary>
    /// Name-to-object lookup for everything under Canvas; every UI method indexes it by object
    /// name, so a renamed object throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    /// <summary>
    /// ヒントの数
    /// </summary>
    private int hintCount = 10;

    /// <summary>
    /// 現在のページ
    /// </summary>
    private int page = 1;

    /// <summary>
    /// １ページに表示する数
    /// </summary>
    private int maxList = 7;

    /// <summary>
    /// The canvas scan must come first, because SetImageOverseas and ShowHintList both read GO.
    /// </summary>
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(GameObject.Find("Canvas"));
        GO = ObjectController.ObjectGO;
        
        //ヒントからゲームを再開したか？
        UserData.SetFlag("IsHint", true);

        atlasSprite = new AtlasSprite("Images/GameUI_Texture");

        //海外用
        if (Initializer.language == "Japanese")
        {   //日本語

        }
        else if (Initializer.language == "English")
        {   //英語

            overSeasAtlasSprite = new AtlasSprite("Images/Overseas/GameUI_Texture_OverSeas");
            SetImageOverseas();
        }
        else
        {   //中国
            overSeasAtlasSprite = new AtlasSprite("Images/Chinese/GameUI_Texture_OverSeas");
            SetImageOverseas();
        }

        // Counts visits to the hint screen; PlayerPrefs returns 0 for a missing key, so the first
        // visit stores 1.
        int showHintCount = UserData.GetInt("showHintCount");
        showHintCount++;
        UserData.SetInt("showHintCount", showHintCount);

        // HintSetting must be found before ShowHintList, since SetList asks it for each page's
        // entries.
        hintSetting = GameObject.Find("HintSetting").GetComponent<HintSetting>();
        // Integer division: with 10 hints and 7 per page, 10 / 7 + 1 = 2 pages.
        maxPage = hintCount / maxList + 1;
        ShowHintList();
        yield return null;
    }

    /// <summary>
    /// Polls every frame and returns at once until iswatched is set outside this class;
    /// MovieFinishAction clears it, so one movie unlocks one step.
    /// </summary>
    void Update()
    {
        if (GameAdManager.iswatched == false)
        {
            return;
        }

        MovieFinishAction();
    }

    /// <summary>
    /// 画像を変更（海外用）
    /// </summary>
    private void SetImageOverseas()
    {
        // Requires GO to be filled and overSeasAtlasSprite loaded, both done earlier in
        // OnActiveLayout.
        GO["ButtonBackListFirst"].GetComponent<Image>().sprite = overSeasAtlasSprite.GetSprite("HintButtonList");
        GO["ButtonBackList"].GetComponent<Image>().sprite = overSeasAtlasSprite.GetSprite("HintButtonList");
        GO["ButtonBackFirst"].GetComponent<Image>().sprite = overSeasAtlasSprite.GetSprite("HintButtonBack");
        GO["ButtonHintLast"].GetComponent<Image>().sprite = overSeasAtlasSprite.GetSprite("HintButtonMore");
        GO["ButtonHowTo"].GetComponent<Image>().sprite = overSeasAtlasSprite.GetSprite("ButtonHowTo");
    }

    /// <summary>
    ///　表示するリストを変える矢印を表示
    /// </summary>
    private void SetArrowButton()
    {
        //最大ページ
        Debug.Log("max\n" + maxPage);

        // Page 1 hides the left arrow, the last page hides the right one, pages between show both;
        // with 2 pages, page 2 shows only the left arrow.
        if (page == 1)
        {
            GO["ButtonLeft"].SetActive(false);
            GO["ButtonRight"].SetActive(true);
        }
        else if (page == maxPage)
        {
            GO["ButtonLeft"].SetActive(true);
            GO["ButtonRight"].SetActive(false);
        }
        else
        {
            GO["ButtonLeft"].SetActive(true);
            GO["ButtonRight"].SetActive(true);
        }

        // Rows are rebuilt on every page change so they always match the arrows' page.
        SetList();
    }

    /// <summary>
    /// 表示するリストを取得
    /// </summary>
    private void SetList()
    {
        //リストをすべて破棄
        DeleteList();

        // Entries for the current page keyed by hint number; the key becomes the row label, object
        // name and click target.
        Dictionary<int, HintSettingBase> nowHintList = hintSetting.GetHintDataList(page);

        GameObject orgList = GO["ListBase"];
        GameObject listParent = GO["ListParent"];
        // ListBase is a template: it stays hidden and only its clones appear.
        orgList.SetActive(false);

        int count = 0;
        // Reset so no hint counts as selected until a row is clicked.
        showHintNumber = 0;
        foreach (KeyValuePair<int, HintSettingBase> KV in nowHintList)
        {
            GameObject newList = GameObject.Instantiate(orgList);
            newList.transform.SetParent(listParent.transform, false);
            newList.SetActive(true);
            // Rows stack downward 110 units apart from y = 345: first at 345, second at 235,
            // seventh at -315.
            newList.transform.localPosition = new Vector3(0, 345 - count * 110, newList.transform.localPosition.z);
            newList.name = "Hint_" + KV.Key;

            newList.transform.Find("ListName").GetComponent<TMPro.TextMeshProUGUI>().text = KV.Key + ". " + KV.Value.hintTitle;

            //開いたヒントはリストの背景を変更
            if (UserData.GetFlag("HintOpen_" + KV.Key) == true)
            {
                // Rows whose first hint is already unlocked get the after-opening background.
                newList.transform.Find("BaseImage").GetComponent<Image>().sprite = atlasSprite.GetSprite("HintListBaseAfter");
            }

            GameObject targetList = newList.transform.Find("ListName").gameObject;
            // The handler sits on the ListName child, so only the title text area reacts to
            // clicks.
            EventTrigger trigger = targetList.AddComponent<EventTrigger>();
            trigger.triggers = new List<EventTrigger.Entry>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            // Each foreach iteration captures its own KV, so every row passes its own hint number
            // to OnClickList.
            entry.callback.AddListener((x) => { OnClickList(KV.Key); });
            trigger.triggers.Add(entry);

            count++;
        }
    }

    /// <summary>
    /// リストをクリックしたとき
    /// </summary>
    /// <param name="_listNumber">クリックしたリストの番号</param>
    public void OnClickList(int _listNumber)
    {
        Sound.PlaySE("pyoko",1.0f);

        // Stored before branching, because the movie path reaches MovieFinishAction later and it
        // reads this number.
        showHintNumber = _listNumber;

        // A locked hint asks for the movie first; an unlocked one goes straight to the first-hint
        // panel.
        if(UserData.GetFlag("HintOpen_"+showHintNumber)== false)
        {
            OpenPopupShowMovie();
        }
        else
        {
            ShowHintFirst();
        }

    }

    /// <summary>
    /// リストをすべて破棄
    /// </summary>
    private void DeleteList()
    {
        // Destroy takes effect at the end of the frame, so the loop can enumerate the children
        // while marking them, and the old rows linger beside the new ones until then.
        Transform listParent = GO["ListParent"].transform;

        foreach (Transform n in listParent)
        {
            Destroy(n.gameObject);
        }
    }

    /// <summary>
    /// 最初のヒントを表示
    /// </summary>
    private void SetFirstHint()
    {
        // Uses showHintNumber, so a row must have been clicked before this runs.
        hintData = hintSetting.GetHintData(showHintNumber);

        GO["FirstName"].GetComponent<TMPro.TextMeshProUGUI>().text = hintData.hintTitle;
        GO["FirstText"].GetComponent<TMPro.TextMeshProUGUI>().text = hintData.hintDetail;
    }

    /// <summary>
    /// 最後のヒントを表示
    /// </summary>
    private void SetLastHint()
    {
        hintData = hintSetting.GetHintData(showHintNumber);

        GO["LastName"].GetComponent<TMPro.TextMeshProUGUI>().text = hintData.hintTitle;
        // Same entry and title as the first panel, but showing hintMoreDetail.
        GO["LastText"].GetComponent<TMPro.TextMeshProUGUI>().text = hintData.hintMoreDetail;
    }

    /// <summary>
    /// 動画を見せるか聞くポップアップを開く
    /// </summary>
    private void OpenPopupShowMovie()
    {
        // SetParent with false keeps the prefab's local layout inside the popup container.
        GameObject popupObj = Instantiate(Resources.Load("Prefabs/Popup/Popup_ShowMovie")) as GameObject;
        popupObj.transform.SetParent(popup.transform, false);
    }

    /// <summary>
    /// 動画がない場合エラーウィンドウを表示
    /// </summary>
    private void OpenPopupNoMovie()
    {
        GameObject popupObj = Instantiate(Resources.Load("Prefabs/Popup/Popup_NoMovie")) as GameObject;
        popupObj.transform.SetParent(popup.transform, false);
    }

    /// <summary>
    /// 動画が見終わったら表示するヒントを変える
    /// </summary>
    private void MovieFinishAction()
    {
        // A locked first hint is unlocked by the movie; otherwise the movie was for the second
        // hint, so for hint 3 with HintOpen_3 set, LastHintOpen_3 is saved and the second panel
        // opens.
        if (UserData.GetFlag("HintOpen_" + showHintNumber) == false)
        {
            UserData.SetFlag("HintOpen_" + showHintNumber);
            ShowHintFirst();
        }
        else
        {
            // Saved before ShowHintLast, which checks this flag and would otherwise open the movie
            // popup again.
            UserData.SetFlag("LastHintOpen_" + showHintNumber);
            ShowHintLast();
        }

        // Cleared last so Update does not repeat the unlock on the next frame.
        GameAdManager.iswatched = false;
    }
    #region ボタン
    /// <summary>
    /// リストを表示
    /// </summary>
    public void ShowHintList()
    {
        // Returning to the list also rebuilds the current page, so newly unlocked rows show their
        // new background.
        GO["HintList"].SetActive(true);
        GO["HintFirst"].SetActive(false);
        GO["HintLast"].SetActive(false);

        //日本語
        if (Initializer.language == "Japanese")
        {
            // Any language other than Japanese and English falls through to the Chinese text.
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "ヒント一覧";

        }
        //英語
        else if (Initializer.language == "English")
        {
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "Hint List";
        }
        //中国語
        else
        {
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "提示一览";
        }

        SetArrowButton();
    }

    /// <summary>
    /// ヒント１を表示
    /// </summary>
    public void ShowHintFirst()
    {
        GO["HintList"].SetActive(false);
        GO["HintFirst"].SetActive(true);
        GO["HintLast"].SetActive(false);

        //日本語
        if (Initializer.language == "Japanese")
        {
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "ヒント1";

        }
        //英語
        else if (Initializer.language == "English")
        {
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "Hint1";
        }
        //中国語
        else
        {
            GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "提示1";
        }

        // Reached from an unlocked row, the movie handler or the first-hint button.
        SetFirstHint();
    }

    /// <summary>
    /// ヒント2を表示
    /// </summary>
    public void ShowHintLast()
    {
        // While the second hint is locked only the movie popup opens and the current panel stays.
        if (UserData.GetFlag("LastHintOpen_" + showHintNumber) == false)
        {
            OpenPopupShowMovie();
        }
        else
        {
            GO["HintList"].SetActive(false);
            GO["HintFirst"].SetActive(false);
            GO["HintLast"].SetActive(true);

            //日本語
            if (Initializer.language == "Japanese")
            {
                GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "ヒント2";

            }
            else if (Initializer.language == "English")
            {
                GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "Hint2";
            }
            //中国語
            else
            {
                GO["PageName"].GetComponent<TMPro.TextMeshProUGUI>().text = "提示2";
            }

            SetLastHint();
        }
    }

    /// <summary>
    /// リストを表示するボタン
    /// </summary>
    public void OnClickHintList()
    {
        Sound.PlaySE("pyoko", 1.0f);
        ShowHintList();
    }
    /// <summary>
    /// ヒント１を表示するボタン
    /// </summary>
    public void OnClickHintFirst()
    {
        Sound.PlaySE("pyoko", 1.0f);
        ShowHintFirst();
    }
    /// <summary>
    /// ヒント２を表示するボタン
    /// </summary>
    public void OnClickHintLast()
    {
        Sound.PlaySE("pyoko", 1.0f);
        ShowHintLast();
    }
    /// <summary>
    /// 左矢印ボタン
    /// </summary>
    public void OnClickButtonLeft()
    {
        Sound.PlaySE("pyoko", 1.0f);
        // page is not bounded here; with 2 pages the hidden arrows keep it within 1..2.
        page--;
        SetArrowButton();
    }
    /// <summary>
    /// 右矢印ボタン
    /// </summary>
    public void OnClickButtonRight()
    {
        Sound.PlaySE("pyoko", 1.0f);
        page++;
        SetArrowButton();
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    public void OnClickButtonBack()
    {
        Sound.PlaySE("pyoko", 1.0f);
        // IsHint, set true on entry, stays true when going back to the game scene.
        ChangeScene("GameScene");
    }

    /// <summary>
    /// チュートリアルポップアップを開く
    /// </summary>
    public void OpenPopupTutorial()
    {
        // Same parenting pattern as the other popups of this screen.
        GameObject popupObject = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
        popupObject.transform.SetParent(popup.transform, false);
    }
    #endregion
}
