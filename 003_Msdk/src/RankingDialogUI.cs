/*
 * Builds and drives the ranking window: it loads the window prefab, finds its widgets by name and
 * creates child row views on demand. A caller sets the title sprite, the header, the ranked rows,
 * the viewer's own row and an optional 3D character model. The caller also calls Update every
 * frame so the model advances. Row views and placeholders are pooled and toggled with Enable
 * rather than recreated, and the list is padded with placeholder rows to at least MINSHOWCOUNT
 * entries. Exit clicks and scroll overscroll are forwarded to the callback.
 */
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using UnityEngine;

// 排行榜窗口显示层
public class RankingDialogUI : UIBase
{
    /// <summary>
    /// Minimum number of visible entries in the ranking list, counting real rows plus placeholders.
    /// </summary>
    private const int MINSHOWCOUNT = 10;

    // ui控件
    private UISprite Sprite_Title;
    private GameObject Button_Exit;
    private GameObject RankingListTitlePos;
    private RankingDialogTitleUI m_rankingListTitleUi;
    private GameObject RankingList;
    private UIScrollView ScrollView_RankingList;
    private UIGrid Grid_RankingList;
    private List<RankingDialogItemUI> m_rankingItemUiList;
    private GameObject MyRankingInfoPos;
    private RankingDialogItemUI m_myRankingInfoUi;
    private GameObject NoneModel;
    private GameObject RoleTexture;

    //3D模型
    private CharacterAnimPlayer m_player;
    private GameObject m_camera;
    private List<RankingDialogItemForNoneUI> m_rankingItemNoneUiList;

    public RankingDialogUI(IRankingDialogCallback callback)
        : base("RankingDialog/RankingDialog")
    {
        Sprite_Title = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Title");
        Button_Exit = TGCommonFunc.GetGameObjectByName(m_root, "Button_Exit");
        RankingListTitlePos = TGCommonFunc.GetGameObjectByName(m_root, "RankingListTitlePos");

        RankingList = TGCommonFunc.GetGameObjectByName(m_root, "RankingList");
        ScrollView_RankingList = RankingList.GetComponent<UIScrollView>();
        Grid_RankingList = RankingList.GetComponent<UIGrid>();
        m_rankingItemUiList = new List<RankingDialogItemUI>();
        MyRankingInfoPos = TGCommonFunc.GetGameObjectByName(m_root, "MyRankingInfoPos");

        NoneModel = TGCommonFunc.GetGameObjectByName(m_root, "NoneModel");
        RoleTexture = TGCommonFunc.GetGameObjectByName(m_root, "RoleTexture");
        // Both model areas stay hidden until SetModel picks one of them.
        NoneModel.SetActive(false);
        RoleTexture.SetActive(false);

        m_rankingItemNoneUiList = new List<RankingDialogItemForNoneUI>();

        TGCommonFunc.AddBtnMsg(Button_Exit, (GameObject gg) =>
        {
            if (callback != null)
            {
                callback.OnExit();
            }
        }, UIButtonMsg.Trigger.OnClick);

        // Overscroll is only reported when a callback was given; the exit handler checks for null
        // on each click instead.
        if (callback != null)
        {
            ScrollView_RankingList.onOverBoundary = callback.OverBoundaryRankList;
        }
    }

    public override void Destroy()
    {
        // Child views are destroyed before base.Destroy tears down the root they sit under. The
        // lists are set to null afterwards, so no Set method may be called after Destroy.
        if (m_rankingListTitleUi != null)
        {
            m_rankingListTitleUi.Destroy();
            m_rankingListTitleUi = null;
        }
        if (m_myRankingInfoUi != null)
        {
            m_myRankingInfoUi.Destroy();
            m_myRankingInfoUi = null;
        }
        for (int i = 0; i < m_rankingItemUiList.Count; ++i)
        {
            m_rankingItemUiList[i].Destroy();
        }
        m_rankingItemUiList.Clear();
        m_rankingItemUiList = null;
        for (int i = 0; i < m_rankingItemNoneUiList.Count; ++i)
        {
            m_rankingItemNoneUiList[i].Destroy();
        }
        m_rankingItemNoneUiList.Clear();
        m_rankingItemNoneUiList = null;


        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }
        if (m_camera != null)
        {
            UnityEngine.Object.Destroy(m_camera);
            m_camera = null;
        }

        base.Destroy();
    }

    public void SetTitle(string spritename)
    {
        Sprite_Title.spriteName = spritename;
        // MakePixelPerfect resizes the widget to the new sprite's native size.
        Sprite_Title.MakePixelPerfect();
    }

    public void SetRankingListTitle(List<string> titleList)
    {
        if (titleList != null)
        {
            // The prefab is chosen from the first non-null title list only: fewer than 5 titles
            // gives the 4-column header, and 5 or more gives the 5-column one. Later lists reuse
            // that header whatever their length.
            if (m_rankingListTitleUi == null)
            {
                string prefabPath = titleList.Count < 5 ? "RankingDialog/RankingDialogTitleFor4Col" : "RankingDialog/RankingDialogTitleFor5Col";
                m_rankingListTitleUi = new RankingDialogTitleUI(prefabPath, RankingListTitlePos);
            }
            m_rankingListTitleUi.SetData(titleList);
        }
    }

    public void SetRankingList(List<RankingDialogItemData> rankingDataList)
    {
        int num = 0;
        if (rankingDataList != null)
        {
            int i = 0;
            for (; i < rankingDataList.Count; ++i)
            {
                // Row views are pooled by index, and a new one is created only when the list
                // outgrows the pool. For example, 12 rows after an earlier 10 creates two more.
                if (i == m_rankingItemUiList.Count)
                {
                    m_rankingItemUiList.Add(NewRankingDialogItemUI(rankingDataList[i], RankingList));
                }
                // NewRankingDialogItemUI returns null when the row's otherInfoList is null. That
                // slot stays null on later calls as well, is skipped, and is not counted in num.
                if (m_rankingItemUiList[i] != null)
                {
                    m_rankingItemUiList[i].Enable(true);
                    m_rankingItemUiList[i].SetData(rankingDataList[i]);
                    ++num;
                }
            }
            // Leftover pooled rows are hidden, not destroyed, so a later, longer list can reuse
            // them.
            for (; i < m_rankingItemUiList.Count; ++i)
            {
                if (m_rankingItemUiList[i] != null)
                {
                    m_rankingItemUiList[i].Enable(false);
                }
            }
        }
        // Pads with placeholders numbered after the real rows, e.g. 7 rows shown gives
        // placeholders ranked 8, 9 and 10. All placeholders are hidden first so a longer list
        // leaves none behind, also one of 10 or more rows, which needs none.
        for (int i = 0; i < m_rankingItemNoneUiList.Count; ++i)
        {
            m_rankingItemNoneUiList[i].Enable(false);
        }
        if (num < MINSHOWCOUNT)
        {
            for (int i = 0; i < MINSHOWCOUNT - num; ++i)
            {
                if (m_rankingItemNoneUiList.Count == i)
                {
                    m_rankingItemNoneUiList.Add(new RankingDialogItemForNoneUI("RankingDialog/RankingDialogItemForNone", RankingList));
                }
                m_rankingItemNoneUiList[i].Enable(true);
                m_rankingItemNoneUiList[i].SetData(num + i + 1);
                m_rankingItemNoneUiList[i].MoveToLast();
            }
        }
        // Asks the grid to lay out the rows on its next update, and returns the scroll view to its
        // start position once that layout finishes.
        Grid_RankingList.repositionNow = true;
        Grid_RankingList.onReposition = ScrollView_RankingList.ResetPosition;
    }

    public void SetMyRankingInfo(RankingDialogItemData myRankingInfo)
    {
        if (myRankingInfo != null && myRankingInfo.otherInfoList != null)
        {
            // The own-row view is created once under MyRankingInfoPos, and its column count is
            // fixed by the first data it receives.
            if (m_myRankingInfoUi == null)
            {
                m_myRankingInfoUi = NewRankingDialogItemUI(myRankingInfo, MyRankingInfoPos);
            }
            m_myRankingInfoUi.SetData(myRankingInfo);
        }
    }

    private RankingDialogItemUI NewRankingDialogItemUI(RankingDialogItemData myRankingInfo, GameObject parentGo)
    {
        RankingDialogItemUI myRankingInfoUi = null;
        if (myRankingInfo.otherInfoList != null)
        {
            // Fewer than 4 info strings picks the 4-column row prefab, and 4 or more picks the
            // 5-column one. For example, 3 strings gives RankingDialogItemFor4Col. The header uses
            // a threshold of 5 titles instead.
            string prefabPath = myRankingInfo.otherInfoList.Count < 4 ? "RankingDialog/RankingDialogItemFor4Col" : "RankingDialog/RankingDialogItemFor5Col";
            myRankingInfoUi = new RankingDialogItemUI(prefabPath, parentGo);
        }
        return myRankingInfoUi;
    }

    public void SetModel(PlayerModelInfoData modelData)
    {
        if (modelData != null)
        {
            // The render camera is created once and reused across models; only Destroy removes it.
            if (m_camera == null)
            {
                m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
            }

            // Any earlier model is released before the new one is built, so only one character
            // exists at a time.
            if (m_player != null)
            {
                m_player.UnInstantiate();
                m_player = null;
            }

            // Writes into the caller's data object, naming the RoleTexture widget as the model's
            // rotate collider.
            modelData.RotateColliderName = "RoleTexture";
            m_player = new CharacterAnimPlayer(modelData, "TemplateController");
            m_player.SetAvatarPos(UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, m_camera);
        }

        // Null model data only swaps which area is visible; an already loaded model and its camera
        // stay alive, and Update keeps advancing the model.
        NoneModel.SetActive(modelData == null);
        RoleTexture.SetActive(modelData != null);
    }

    public void Update()
    {
        // The window has no update loop of its own, so the owner must call this every frame to
        // advance the model.
        if (m_player != null)
        {
            m_player.Update();
        }
    }
}
