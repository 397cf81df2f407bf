/*
 * Builds and drives a conquest ranking panel placed under the UI camera. Show hides the top UI bar
 * through a common event, fills the fixed "my ranking" row, destroys the previous rows, creates
 * one row prefab per entry in the grid, and renders the rank-1 player's model into a shared render
 * texture. Rows read the static sprite and colour tables, which are keyed by ranks 1 to 3.
 * OnUpdate must run each frame to turn the model while the texture is held. Destroy tears down the
 * panel, rows, model and camera, and re-arms the texture binding for the next panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class ConquerRankingSysUI
{

    /// <summary>
    /// A rank with an entry here shows a sprite in place of the numeric label; any other rank falls
    /// back to text.
    /// </summary>
    public static Dictionary<int, string> ConquerRankingSpriteDic = new Dictionary<int, string>()
    {
        { 1, "ranking_no1" },
        { 2, "ranking_no2" },
        { 3, "ranking_no3" },
    };

    /// <summary>
    /// Channels are 0-255 values divided by 255, e.g. 233/255 ≈ 0.914; a rank without an entry is
    /// drawn in white.
    /// </summary>
    public static Dictionary<int, Color> ConquerRankingColorDic = new Dictionary<int, Color>()
    {
        { 1, new Color( 255f/255f, 233f/255f, 87f/255f ) },
        { 2, new Color( 224f/255f, 82f/255f, 254f/255f) },
        { 3, new Color( 23f/255f, 198f/255f, 255f/255f) },
    };

    IConquerSys m_callBack;
    public GameObject gameObject;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private List<ConquerRankingListItem> m_itemList;
    private ConquerRankingListItem m_myRankingItem;
    private UITexture RoleTexture;
    GameObject noneModel;
    /// <summary>
    /// Set on press and cleared on release of the role texture; OnUpdate rotates the model only
    /// while it is true.
    /// </summary>
    bool isSpin = false;
    CharacterAnimPlayer m_player;
    GameObject m_camera;
    /// <summary>
    /// True until the render texture and material are bound once; Destroy sets it back so a new
    /// panel binds them again.
    /// </summary>
    bool isShowTexture = true;

    public ConquerRankingSysUI(IConquerSys callBack)
    {
        m_callBack = callBack;
        GameObject ui = EldaRaCore.GetIntance().GetUICameraGO(); 
        gameObject = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerRankingSys", ui);
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "RankingList");
        m_itemList = new List<ConquerRankingListItem>();
        // The "my ranking" row wraps a child already in the panel rather than a new prefab, so it
        // persists across Show calls.
        m_myRankingItem = new ConquerRankingListItem(TGCommonFunc.GetGameObjectByName(gameObject, "MyRankingInfo"), m_callBack);
        RoleTexture = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "RoleTexture");
        noneModel = TGCommonFunc.GetGameObjectByName(gameObject, "NoneModel");
        // Stays hidden until ShowModel decides whether a model exists.
        noneModel.SetActive(false);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Button_Exit"), Exit);
        TGCommonFunc.AddBtnMsg(this.RoleTexture.gameObject, delegate(GameObject go)
        {
            isSpin = true;
        }, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(this.RoleTexture.gameObject, delegate(GameObject go)
        {
            isSpin = false;
        }, UIButtonMsg.Trigger.OnRelease);
    }

    public void Show(ConquerRankingListItemData data_my, List<ConquerRankingListItemData> datas)
    {
        // gameObject is null after Destroy, so Show does nothing then.
        if (gameObject == null)
        {
            return;
        }

        SetCommonSysActive(false);      //隐藏顶部UI栏（货币等）
        // data_my may be null, and SetItemData then shows the row's "none" widget.
        m_myRankingItem.SetItemData(data_my);

        if (m_itemList != null)
        {
            // Rows from the previous Show are destroyed first, so repeated calls do not pile up
            // prefabs in the grid.
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].OnDestroy();
            }
            m_itemList.Clear();

            if (datas != null && datas.Count > 0)
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerRankingItem", m_grid.gameObject);
                    m_itemList.Add(new ConquerRankingListItem(go, m_callBack));
                    // The list was just cleared, so index i is the row added on the line above.
                    m_itemList[i].SetItemData(datas[i]);

                    // If several entries have rank 1, the last one shown wins, because each
                    // ShowModel call destroys the avatar before it.
                    if (datas[i].m_ranking == 1)
                    {
                        ShowModel(datas[i].modelData);
                    }
                }
            }
            else
            {
                // With no entries, ShowModel(null) removes any avatar and shows the placeholder.
                ShowModel(null);
            }
        }

        // Runs after every row exists so the layout covers all of them.
        m_grid.Reposition();        //重设宽高
        m_scrollView.ResetPosition();      //滚动归位顶端
        gameObject.SetActive(true);         //打开显示
    }

    private void SetCommonSysActive(bool active)
    {
        // The event carries one boolean parameter, the top bar's visibility, and is sent through
        // the core event manager.
        CommonEventData data = new CommonEventData();
        data.m_evtType = CommonEventType.ShowTopUI;
        data.m_evtParaList = new List<object>();
        data.m_evtParaList.Add(active);

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonEvent;
        evt.Para = data;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    void ShowModel(PlayerModelInfoData modelData)
    {
        // The old avatar is destroyed first, so at most one model exists at a time.
        if (m_player != null)
        {
            GameObject.Destroy(m_player.GetAvatar());
            m_player = null;
        }

        if (modelData != null)
        {
            // The render camera is created once and reused; only Destroy removes it.
            if (m_camera == null)
            {
                m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
            }
            m_player = new CharacterAnimPlayer(modelData, "TemplateController", null);
            m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
        }

        // The placeholder and the role texture are never active together.
        noneModel.SetActive(modelData == null);
        RoleTexture.gameObject.SetActive(modelData != null);

        if (isShowTexture)
        {
            // Loaded once per panel lifetime, guarded by isShowTexture.
            RoleTexture.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>("ShareTexture/SystemUseRenderTexture");
            RoleTexture.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("ShareTexture/SystemUseRender_Material");
            isShowTexture = false;
        }
    }

    public void OnUpdate()
    {
        if (m_player != null)
        {
            if (isSpin == true)
            {
                // The yaw is absolute, taken from the pointer, not added per frame: mouse x 120
                // gives a yaw of -120 degrees, so the model follows the pointer's horizontal
                // position while held.
                m_player.GetAvatar().transform.rotation = Quaternion.Euler(new Vector3(0, -Input.mousePosition.x, 0));
            }
        }
    }

    void Exit(GameObject go)
    {
        // Exit does not close or destroy the panel itself; it only calls RankBack.
        m_callBack.RankBack();
    }

    public void Destroy()
    {
        // Row and reference cleanup runs only while the panel exists, but model and camera cleanup
        // below runs every time; a second call finds them null and only resets isShowTexture.
        if (gameObject != null)
        {
            if (gameObject != null)
            {
                UnityEngine.Object.Destroy(gameObject);
                gameObject = null;
            }
            m_callBack = null;
            m_grid = null;
            m_scrollView = null;
            RoleTexture = null;
            if (m_myRankingItem != null)
            {
                m_myRankingItem.OnDestroy();
                m_myRankingItem = null;
            }

            if (m_itemList != null)
            {
                for (int i = 0; i < m_itemList.Count; i++)
                {
                    m_itemList[i].OnDestroy();
                }
                m_itemList.Clear();
                m_itemList = null;
            }
        }

        if (m_player != null)
        {
            GameObject.Destroy(m_player.GetAvatar());
            m_player = null;
            isSpin = false;
        }

        if (m_camera != null)
        {
            GameObject.Destroy(m_camera);
            m_camera = null;
        }

        isShowTexture = true;
    }


}

/// <summary>
/// Data for one ranking row. SetItemData reads m_ranking, m_name, m_score and m_score2, and Show
/// reads m_ranking and modelData.
/// </summary>
public class ConquerRankingListItemData
{
    public long m_ID;            //玩家ID
    public int m_level;              //等级

    public string m_name;        //名字
    public int m_score;          //排名健康的分数
    public int m_score2;         //名次对应的分数

    public int m_vip;                //VIP等级
    public int m_ranking;            //排名

    public int m_head_icon_id;   //头像ID
    public string m_headSprite;  //头像名称（用于头像）
    public int m_appfrom;        //来源平台
    public int m_loginfrom;      //登录渠道
    public int m_tencvipflag;    //登录渠道标志位

    public string family_name;      //公会名字
    public string family_leadName;  //公会会长名字
    public int family_fight;        //公会战力
    public int rankingType;         //排行榜类型 - 角色或公会
    public string familyDesc;       //普通公会描述

    public PlayerModelInfoData modelData;               //模型数据
}

/// <summary>
/// One ranking row: finds its child widgets by name, fills them from the data, and passes clicks to
/// the callback.
/// </summary>
public class ConquerRankingListItem
{

    IConquerSys m_callBack;
    GameObject m_item;
    UISprite m_rankingSprite;
    UILabel m_rankingLabel;
    UILabel m_levelLabel;
    UILabel m_playerNameLabel;
    UILabel m_scoreLabel;
    ConquerRankingListItemData itemData;

    GameObject haveWidget;
    GameObject noneWidget;
    GameObject meGo;

    public ConquerRankingListItem(GameObject go, IConquerSys callBack)
    {
        m_callBack = callBack;
        m_item = go;
        m_rankingSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Rank_Icon");
        m_rankingLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Rank");
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Level");
        m_playerNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Lable_PlayerName");
        m_scoreLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Score");

        haveWidget = TGCommonFunc.GetGameObjectByName(m_item, "have");
        noneWidget = TGCommonFunc.GetGameObjectByName(m_item, "none");
        meGo = TGCommonFunc.GetGameObjectByName(m_item, "me");

        // The whole row is clickable; OnHeroClick ignores the click while itemData is null.
        TGCommonFunc.AddBtnMsg(m_item, OnHeroClick);
    }

    public void SetItemData(ConquerRankingListItemData data)
    {
        if (data == null)
        {
            haveWidget.SetActive(false);
            noneWidget.SetActive(true);
            itemData = null;
            return;
        }

        itemData = data;
        haveWidget.SetActive(true);
        noneWidget.SetActive(false);

        // The "me" marker compares the row's name with the local player's name, not its ID.
        meGo.SetActive(data.m_name == GameClient.game_client_.player_.playerName_);

        if (ConquerRankingSysUI.ConquerRankingSpriteDic.ContainsKey(data.m_ranking))
        {
            m_rankingSprite.gameObject.SetActive(true);
            m_rankingLabel.gameObject.SetActive(false);
            m_rankingSprite.spriteName = ConquerRankingSysUI.ConquerRankingSpriteDic[data.m_ranking];
        }
        else
        {
            m_rankingSprite.gameObject.SetActive(false);
            m_rankingLabel.gameObject.SetActive(true);
            // A rank of zero or below leaves the label empty; rank 7 shows "7".
            if (data.m_ranking <= 0)
            {
                m_rankingLabel.text = string.Empty;
            }
            else
            {
                m_rankingLabel.text = data.m_ranking.ToString();
            }
        }

        Color color = Color.white;
        if (ConquerRankingSysUI.ConquerRankingColorDic.ContainsKey(data.m_ranking))
        {
            color = ConquerRankingSysUI.ConquerRankingColorDic[data.m_ranking];
        }

        m_levelLabel.text = data.m_score.ToString();
        m_playerNameLabel.text = data.m_name;
        m_scoreLabel.text = data.m_score2.ToString();

        // Ranks 1-3 tint all four labels from the colour table; e.g. rank 5 leaves them white.
        m_rankingLabel.color = color;
        m_levelLabel.color = color;
        m_playerNameLabel.color = color;
        m_scoreLabel.color = color;
    }

    void OnHeroClick(GameObject go)
    {
        if (itemData != null)
        {
            m_callBack.ClickRankingPlayer(itemData);
        }
    }

    public void OnDestroy()
    {
        m_rankingSprite=null;
        m_rankingLabel=null;
        m_levelLabel=null;
        m_playerNameLabel=null;
        m_scoreLabel=null;
        itemData=null;
        haveWidget=null;
        noneWidget=null;
        meGo=null;

        if (m_item != null)
        {
            m_item.SetActive(false);
            // Unity's Destroy is deferred to the end of the frame, so unparenting first keeps the
            // grid's Reposition in the same Show call from still counting this row.
            m_item.transform.parent = null;
            UnityEngine.Object.Destroy(m_item);
            m_item = null;
        }
    }



}
