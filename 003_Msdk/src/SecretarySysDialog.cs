/*
 * Builds a two-level help dialog from six UI prefabs that load asynchronously. Show requests the
 * prefabs, InitCallBack counts the arrivals and calls ShowUI once all six are in, and ShowUI
 * creates one category button per SecretaryData row. Picking a button fills the title grid through
 * createTitleItem, which reuses SecretaryTitleItem objects by position and hides leftovers.
 * Clicking a title either opens the lazily created SecretaryListPanel, which lays out
 * SecretaryListItem rows or hero cards, or flashes the message from the feature-check helper. The
 * dialog is a lazily created singleton, and OnDestroy tears down the view and clears the instance
 * so the next GetInstance starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using CSProtocol;
using System;
using GamePlayer.Account;

public class SecretarySysDialog
{
    private UIGrid BtnsGrid;
    private UIGrid TitleGrid;
    /// <summary>
    /// Title rows kept across category switches; slot i is reused for the i-th title of whichever
    /// category is selected.
    /// </summary>
    List<SecretaryTitleItem> TitleItemList;
    /// <summary>
    /// Created on the first click on a title whose sysType is SYS_NULL, and reused after that until
    /// OnDestroy.
    /// </summary>
    SecretaryListPanel listPanel;
    static SecretarySysDialog instance;
    GameObject gameObject;

    GameObject SecretaryDialogGo;
    GameObject SecretaryBtnItemGo;
    GameObject SecretaryTitleItemGo;
    GameObject SecretaryListPanelGo;
    GameObject SecretaryListItemGo;
    GameObject SecretaryCardItemGo;

    /// <summary>
    /// Loaded prefabs keyed by resource path; the dictionary is rebuilt on every Show.
    /// </summary>
    Dictionary<string, GameObject> SecretaryDic;

    /// <summary>
    /// Counts completed load callbacks; it picks the key for the next asset to arrive, and reaching
    /// paths.Length triggers ShowUI.
    /// </summary>
    int pathsIndex = 0;
    /// <summary>
    /// Order matters: InitCallBack reads entries 0 to 5 back into the six prefab fields by
    /// position.
    /// </summary>
    string[] paths = new string[] { 
        "SecretarySysDialog/SecretaryDialog",
        "SecretarySysDialog/SecretaryBtnItem",
        "SecretarySysDialog/SecretaryTitleItem",
        "SecretarySysDialog/SecretaryListPanel",
        "SecretarySysDialog/SecretaryListItem",
        "SecretarySysDialog/SecretaryCardItem",
    };

    public static SecretarySysDialog GetInstance()
    {
        if (instance == null)
        {
            instance = new SecretarySysDialog();
        }
        return instance;
    }
    /// <summary>
    /// Each asset's key comes from the arrival count, not from the path that was requested, so each
    /// prefab lands in its matching field only if the callbacks arrive in request order. A key that
    /// is already present is not overwritten, but the counter still advances.
    /// </summary>
    void InitCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (!SecretaryDic.ContainsKey(paths[pathsIndex]))
        {
            SecretaryDic.Add(paths[pathsIndex], obj as GameObject);
        }
        pathsIndex++;
        if (pathsIndex == paths.Length)
        {
            SecretaryDialogGo = SecretaryDic[paths[0]];
            SecretaryBtnItemGo = SecretaryDic[paths[1]];
            SecretaryTitleItemGo = SecretaryDic[paths[2]];
            SecretaryListPanelGo = SecretaryDic[paths[3]];
            SecretaryListItemGo = SecretaryDic[paths[4]];
            SecretaryCardItemGo = SecretaryDic[paths[5]];
            ShowUI();
        }
    }

    /// <summary>
    /// Resets the dictionary and the counter before issuing the six requests, so a repeated Show
    /// counts from zero; nothing is shown until the last callback fires.
    /// </summary>
    public void Show()
    {
        SecretaryDic = new Dictionary<string, GameObject>();
        pathsIndex = 0;
        for (int i = 0; i < paths.Length; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, InitCallBack);
        }
    } 

    void ShowUI()
    {
        GameObject uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        // The dialog root is instantiated under the UI camera object, and every grid, button and
        // panel below is looked up or created from this root.
        gameObject = PubMethod.GetInstanceGobyPrefab(SecretaryDialogGo, uiCamera);
        BtnsGrid = TGCommonFunc.GetComponentByName<UIGrid>(this.gameObject, "BtnList_Grid");
        TitleGrid = TGCommonFunc.GetComponentByName<UIGrid>(this.gameObject, "TitleList_Grid");
        TitleItemList = new List<SecretaryTitleItem>();

        // Close tears the whole dialog down instead of hiding it, so reopening goes through Show
        // and loads the prefabs again.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_Close"), delegate(GameObject btn)
        {
            this.OnDestroy();
        });


        SecretaryDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<SecretaryDataMap>();

        if (dataMap != null)
        {
            List<SecretaryData> dataList = dataMap.GetSecretaryDataList();
            if (dataList != null && BtnsGrid != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    SecretaryBtnItem item = new SecretaryBtnItem(SecretaryBtnItemGo, BtnsGrid.gameObject, BtnItemCallBack);
                    // Only the first button starts with its toggle on, and its ShowItem fires
                    // BtnItemCallBack at once, so the title grid fills for category 0 without a
                    // click. With three rows, buttons 1 and 2 start unselected and do nothing
                    // until clicked.
                    item.ShowItem(dataList[i], (i == 0 ? true : false));
                }
            }
        }
    }

    void BtnItemCallBack( SecretaryData data)
    {
        createTitleItem(data.titleList);
    }

    /// <summary>
    /// SYS_NULL marks a title that has its own detail list. Any other sysType goes to
    /// ChangeSysCheckOpen, whose non-empty return string is flashed to the player; an empty one
    /// shows nothing.
    /// </summary>
    void TitleItemCallBack(SecretaryTitleData data)
    {
        if (data.sysType == ELimitSystemType.SYS_NULL)
        {
            if (listPanel == null)
            {
                // Built once and reused; listPanel.Show reactivates it on every later title click.
                listPanel = new SecretaryListPanel(this.gameObject, SecretaryListPanelGo, SecretaryListItemGo, SecretaryCardItemGo);
            }
            listPanel.Show(data);
        }
        else
        {
            string str = PubMethod.ChangeSysCheckOpen(data.sysType);
            if (!string.IsNullOrEmpty(str))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(str);
            }
        }
    }

    //通过标题的数量创建和管理TitleItem
    void createTitleItem(List<int> titelIDs)
    {
        // Existing rows are reused by index, and new ones are created only past the end of
        // TitleItemList. For example, with five rows built and a category of three IDs, rows 0 to
        // 2 are refilled and shown while rows 3 and 4 are deactivated; a category of seven refills
        // five rows and appends two. An ID with no title data leaves its slot as it was.
        SecretaryTitleDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<SecretaryTitleDataMap>();

        if (dataMap != null)
        {
            for (int i = 0; i < titelIDs.Count; i++)
            {
                SecretaryTitleData data = dataMap.GetTitleDataByID(titelIDs[i]);

                if (data != null)
                {
                    if (TitleItemList.Count > i)
                    {
                        TitleItemList[i].ShowItem(data);
                        TitleItemList[i].ItemGo = true;
                    }
                    else
                    {
                        SecretaryTitleItem item = new SecretaryTitleItem(SecretaryTitleItemGo, TitleGrid.gameObject, TitleItemCallBack);
                        item.ShowItem(data);
                        TitleItemList.Add(item);
                    }
                }
            }

            // Hides surplus rows without destroying them, so a later, larger category can
            // reactivate them.
            if (titelIDs.Count < TitleItemList.Count)
            {
                for (int j = titelIDs.Count; j < TitleItemList.Count; j++)
                {
                    TitleItemList[j].ItemGo = false;
                }
            }
        }
        // Runs even when the data map is missing, and asks the grid to lay out its active children
        // again.
        TitleGrid.repositionNow = true;
    }

    /// <summary>
    /// Does nothing once the view is gone, so a second call is a no-op. Clearing instance makes the
    /// next GetInstance build a new dialog with empty state.
    /// </summary>
    public void OnDestroy()
    {
        if (this.gameObject != null)
        {
            // The item and panel OnDestroy calls below only null their own references; they
            // destroy no GameObjects.
            GameObject.Destroy(gameObject);
            gameObject = null;
            instance = null;
            this.BtnsGrid = null;
            this.TitleGrid = null;
            if (TitleItemList != null)
            {
                for (int i = 0; i < TitleItemList.Count; i++)
                {
                    TitleItemList[i].OnDestroy();
                }
                TitleItemList.Clear();
                TitleItemList = null;
            }

            if (listPanel != null)
            {
                listPanel.OnDestroy();
                listPanel = null;
            }

            SecretaryDialogGo = null;
            SecretaryBtnItemGo = null;
            SecretaryTitleItemGo = null;
            SecretaryListPanelGo = null;
            SecretaryListItemGo = null;
            SecretaryCardItemGo = null;
            SecretaryDic.Clear();
            SecretaryDic = null;
        }
    }
}

/// <summary>
/// One category button. It keeps the SecretaryData it shows and reports it through the callback
/// when clicked or when it is shown preselected.
/// </summary>
public class SecretaryBtnItem
{
    GameObject itemGo;
    UILabel nameLabel1;
    UILabel nameLabel2;
    UISprite iconSprite;
    UIToggle toggle;

    SecretaryData data;
    Action<SecretaryData> CallBack;

    public SecretaryBtnItem(GameObject go, GameObject parent, Action<SecretaryData> callBack)
    {
        CallBack = callBack;
        itemGo = PubMethod.GetInstanceGobyPrefab(go, parent);
        nameLabel1 = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "name1");
        nameLabel2 = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "name2");
        iconSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "icon");
        toggle = TGCommonFunc.GetComponentByName<UIToggle>(itemGo, itemGo.name); //toggle控件挂载在gameObject上

        // Clicks that come before ShowItem has stored data are ignored.
        TGCommonFunc.AddBtnMsg(itemGo, delegate(GameObject btn)
        {
            if (data != null)
            {
                CallBack(data);
            }
        });
    }

    public void ShowItem( SecretaryData data, bool toggleValue)
    {
        if (data != null)
        {
            this.data = data;
            // Both labels get the same desc text.
            nameLabel1.text = data.desc;
            nameLabel2.text = data.desc;
            iconSprite.spriteName = data.icon;
            toggle.value = toggleValue;

            if (toggleValue)    //刚加载的时候的是否默认选中参数
            {
                CallBack(data);
            }
        }
    }
}

/// <summary>
/// One title row, created once and refilled through ShowItem as categories change. Its click
/// handler passes the last shown SecretaryTitleData to the dialog.
/// </summary>
public class SecretaryTitleItem 
{
    GameObject itemGo;
    UILabel titleLabel;
    GameObject RecommendGo;
    UISprite iconSprite;
    UILabel desclabel;
    SecretaryTitleData data;
    UISprite bgSprite;
    UISprite titleSprite;

    public SecretaryTitleItem(GameObject go, GameObject parent, Action<SecretaryTitleData> callBack)
    {
        itemGo = PubMethod.GetInstanceGobyPrefab(go, parent);
        titleLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel");
        iconSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "icon");
        desclabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "DescLabel");
        RecommendGo = TGCommonFunc.GetGameObjectByName(itemGo, "Recommend");
        bgSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "BG");
        titleSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "TitlesSprite");
        TGCommonFunc.AddBtnMsg(itemGo, delegate(GameObject btn)
        {
            if (data != null)
            {
                callBack(data);       //SecretaryTitleData
            }
        });
    }

    public void ShowItem(SecretaryTitleData data)
    {
        if (data != null)
        {
            this.data = data;
            titleLabel.text = data.title;
            iconSprite.spriteName = data.icon;
            desclabel.text = data.desc;
            RecommendGo.SetActive(data.isRecommend);

            // A SYS_NULL title with an empty itemList has nothing to open, so its collider is
            // turned off and clicks never reach TitleItemCallBack. Otherwise the collider is
            // switched back on, because a reused row may have been disabled for an earlier
            // category.
            if (data.sysType == ELimitSystemType.SYS_NULL && data.itemList.Count <= 0)
            {
                itemGo.collider2D.enabled = false;      //攻略暂不开放
            }
            else
            {
                // The sprite pair ending in _2 is used while CheckSysOpen reports the feature
                // closed, and the _1 pair while it is open. The row stays clickable either way, so
                // the closed message can still be flashed.
                if (!PubMethod.CheckSysOpen(data.sysType))
                {
                    bgSprite.spriteName = "XiaoMiShu_Setting_2_1";
                    titleSprite.spriteName = "XiaoMiShu_Setting_2";
                }
                else
                {
                    bgSprite.spriteName = "XiaoMiShu_Setting_1_1";
                    titleSprite.spriteName = "XiaoMiShu_Setting_1";
                    
                }
                itemGo.collider2D.enabled = true;
            }
        }
    }

    /// <summary>
    /// Row visibility, read and written through the root object's own active flag.
    /// </summary>
    public bool ItemGo
    {
        get
        {
            return itemGo.activeSelf;
        }
        set
        {
            itemGo.SetActive(value);
        }
    }

    /// <summary>
    /// Only drops references; the row GameObject itself is left in place.
    /// </summary>
    public void OnDestroy()
    {
        itemGo = null;
        titleLabel = null;
        RecommendGo = null;
        iconSprite = null;
        desclabel = null;
        data = null;
    }
}

/// <summary>
/// Detail pane shared by all SYS_NULL titles. Show fills it, and the close button hides it and
/// destroys its rows so the next Show starts empty.
/// </summary>
public class SecretaryListPanel
{
    GameObject gameObject;
    UIGrid gridList;
    UIGrid gridCard;
    UIScrollView viewList;
    UIScrollView viewCard;
    UILabel TitleLabel;
    UILabel DescLabel;

    GameObject listGo;
    GameObject cardGo;

    /// <summary>
    /// listGo and cardGo are the row prefabs, and parent is the dialog root.
    /// </summary>
    public SecretaryListPanel(GameObject parent, GameObject go, GameObject listGo, GameObject cardGo)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(go, parent);
        this.listGo = listGo;
        this.cardGo = cardGo;
        gridList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "GridList");
        gridCard = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "GridCard");

        viewList = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ListScroll");
        viewCard = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "CardScroll");
        TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "TitleLabel");
        DescLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "DescLabel");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"), delegate(GameObject btn)
        {
            HideUI(false);
        });
    }

    /// <summary>
    /// Each item id in the title's itemList becomes one row. An item with a non-empty cardList goes
    /// into the card grid and any other into the list grid. Grid visibility and header texts are
    /// set per item, so the last valid item decides what the pane shows. Rows from an earlier Show
    /// stay in the grids unless the close button was pressed in between.
    /// </summary>
    public void Show(SecretaryTitleData data)
    {
        SecretaryItemDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<SecretaryItemDataMap>();
        if (dataMap != null)
        {
            HideUI(true);
            for (int i = 0; i < data.itemList.Count; i++)
            {
                SecretaryItemData itemData = dataMap.GetTitleDataByID(data.itemList[i]);
                if (itemData != null)
                {
                    GameObject go;
                    if (itemData.cardList.Count>0) //玩家武将推荐
                    {
                        gridCard.gameObject.SetActive(true);
                        gridList.gameObject.SetActive(false);
                        go = PubMethod.GetInstanceGobyPrefab(cardGo, gridCard.gameObject);
                        TitleLabel.text = "玩家阵容推荐";
                        DescLabel.text = "点击武将头像查看获取途径";
                    }
                    else
                    {
                        gridCard.gameObject.SetActive(false);
                        gridList.gameObject.SetActive(true);
                        go = PubMethod.GetInstanceGobyPrefab(listGo, gridList.gameObject);
                        TitleLabel.text = "详细信息";
                        DescLabel.text = "快去提升吧";
                    }
                    // The flag tells the row which child controls to wire: card slots for true,
                    // the Go button for false.
                    SecretaryListItem lsit = new SecretaryListItem(go, (itemData.cardList.Count > 0) ? true : false);
                    lsit.ShowItem(itemData);
                }

                gridCard.Reposition();
                gridList.Reposition();
                viewList.ResetPosition();
                viewCard.ResetPosition();
            }
        }
    }

    /// <summary>
    /// The parameter is the active state to set; false also destroys every row in both grids. Unity
    /// defers Destroy to the end of the frame, so childCount stays constant while the loops run and
    /// every child is visited.
    /// </summary>
    void HideUI(bool show)
    {
        gameObject.SetActive(show);
        if (!show)
        {
            for (int i = 0; i < gridList.transform.childCount; i++)
            {
                GameObject.Destroy(gridList.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < gridCard.transform.childCount; i++)
            {
                GameObject.Destroy(gridCard.transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// Releases references only.
    /// </summary>
    public void OnDestroy()
    {
        gameObject = null;
        gridList = null;
        listGo = null;
        cardGo = null;
    }

    /// <summary>
    /// One detail row, either a strip of hero card slots or a text line with a Go button, chosen by
    /// isHaveCard at construction.
    /// </summary>
    public class SecretaryListItem
    {
        GameObject itemGo;
        UILabel titleLabel;
        UILabel descLabel;
        GameObject cardsGo;
        GameObject Btn_Go;
        SecretaryItemData itemData;    
        GameObject hideBgGo;
        List<GameCard> cardList = new List<GameCard>();

        public SecretaryListItem(GameObject go, bool isHaveCard)
        {
            this.itemGo = go;
            titleLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "Title");
            descLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "Desc");
            hideBgGo = TGCommonFunc.GetGameObjectByName(itemGo, "hideBG");
            // In card mode, every child of Cards gets the same handler, which finds its slot index
            // by comparing the clicked object.
            if (isHaveCard)
            {
                cardsGo = TGCommonFunc.GetGameObjectByName(itemGo, "Cards");

                for (int i = 0; i < cardsGo.transform.childCount; i++)
                {
                    TGCommonFunc.AddBtnMsg(cardsGo.transform.GetChild(i).gameObject, ShowCardTips);
                }
            }
            else
            {
                Btn_Go = TGCommonFunc.GetGameObjectByName(itemGo, "Btn_Go");
                TGCommonFunc.AddBtnMsg(Btn_Go, BtnClick);
            }
        }

        /// <summary>
        /// The matching index i is sent with the whole cardList in a ChangeSys event to the card
        /// preview system. Slot i matches cardList[i] because ShowItem adds one entry per card id
        /// in slot order.
        /// </summary>
        void ShowCardTips(GameObject go)
        {
            for (int i = 0; i < cardsGo.transform.childCount;i++ )
            {
                if (go == cardsGo.transform.GetChild(i).gameObject)
                {
                   CardPreviewPara para = new CardPreviewPara(ESubSys.CardPreviewSys,cardList,i);
                   GameEvent evt = new GameEvent();
                   evt.EvtType = EventMainType.ChangeSys;
                   evt.Para = para;
                   EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }
            }
        }

        /// <summary>
        /// Follows the same check-and-flash path as TitleItemCallBack for titles that are not
        /// SYS_NULL.
        /// </summary>
        void BtnClick(GameObject go)
        {
            string str = PubMethod.ChangeSysCheckOpen(itemData.sysType);
            if (!string.IsNullOrEmpty(str))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(str);
            }
        }

        /// <summary>
        /// Must use the same card or list mode as the constructor: card mode needs cardsGo and list
        /// mode needs Btn_Go, and each is set only for its own mode.
        /// </summary>
        public void ShowItem(SecretaryItemData data)
        {
            itemData = data;
            titleLabel.text = data.title;
            descLabel.text = data.desc;
            if (data.cardList.Count > 0)
            {
                for (int i = 0; i < data.cardList.Count; i++)
                {
                    // A card missing from the player's bag leaves slot i with its prefab sprites,
                    // but null is still added so cardList indexes stay aligned with slot
                    // positions.
                    GameCard gameCard = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(itemData.cardList[i]);
                    if (gameCard != null)
                    {
                        GameObject childGo = cardsGo.transform.GetChild(i).gameObject;
                        TGCommonFunc.GetComponentByName<UISprite>(childGo, "Sprite_ItemIcon").spriteName = gameCard.card_data_.cardIcon_;
                        // The attribute id is cast to ECardArrtibuteType, and the enum name
                        // becomes the sprite name.
                        TGCommonFunc.GetComponentByName<UISprite>(childGo, "typeIcon").spriteName = ((GameClient.ECardArrtibuteType)gameCard.card_data_.attribute_id_).ToString();
                    }
                    cardList.Add(gameCard);
                }

                // Unused slots are hidden; for example, two card ids in a row with five slots
                // leave slots 2, 3 and 4 inactive. GetChild(i) in the loop above needs at least
                // one slot per card id.
                for (int i = data.cardList.Count; i < cardsGo.transform.childCount; i++)
                {
                    cardsGo.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                // A SYS_NULL item has no feature to jump to, so both the Go button and its
                // background are hidden.
                if (data.sysType == ELimitSystemType.SYS_NULL)
                {

                    Btn_Go.SetActive(false);
                    hideBgGo.SetActive(false);
                }
                else
                {
                    Btn_Go.SetActive(true);
                    hideBgGo.SetActive(true);
                }
            }
        }
    }
}
