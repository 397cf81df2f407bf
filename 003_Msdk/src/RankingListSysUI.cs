/*
 * Drives a leaderboard panel: tab buttons, a fixed pool of rank rows, a row for the player's own
 * entry, and a drag-rotatable 3D model of the entry ranked first. RankingListSysUI wires the
 * panel's buttons to an IRankingList callback for tab switches and exit. Its rows report clicks
 * through the same callback. SetRankingList, SetMyRankingData and SetEmpty fill the panel from
 * outside. RankingListItem renders one row, with separate layouts for ranking types 9 and 11 that
 * show family name and leader instead of player name and level. RankFamilyInfoDialog builds a
 * family detail popup on first use. RankingSysPredefine holds shared lookup tables keyed by rank
 * or board type. OnUpdate must run every frame for the model rotation to follow the mouse.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class RankingListSysUI
{
    private IRankingList m_callBack;

    public GameObject m_rankingPanel;

    private UIGrid m_grid;

    private UIScrollView m_scrollView;

    private List<RankingListItem> m_itemList;

    /// <summary>
    /// Row bound to the MyRankingInfo object; it uses the same callback, so clicking it while it
    /// holds data also reaches ClickPlayer.
    /// </summary>
    private RankingListItem m_myRankingItem;

    private UILabel m_valueNameLabel;

    private UILabel LevelLabel;

    private UILabel NameLabel;

    private UITexture RoleTexture;

    private GameObject noneModel;

    /// <summary>
    /// Set while the role texture is pressed and cleared on release; OnUpdate rotates the model
    /// only while this is true.
    /// </summary>
    private bool isSpin;

    private GameObject rankingListBtnGo;
    private GameObject BarbarianRankBtnGo;

    /// <summary>
    /// Maps button object names to board types. The constructor wires a click handler to every key,
    /// and OnClickToggle looks the type up by the clicked object's name, so the keys must match the
    /// prefab's object names.
    /// </summary>
    private Dictionary<string, EBillBoardType> m_toggleNameDic = new Dictionary<string, EBillBoardType>()
    {
        {"Btn_Challege",EBillBoardType.EBBT_COMBA_ATTR},
        {"Btn_Ability",EBillBoardType.EBBT_CHARACTER},
        {"Btn_Star",EBillBoardType.EBBT_ACTIVITY_STAR},
        {"Team_ZhanLi",EBillBoardType.EBBT_TEAM_ZHANLI},
        {"Btn_Fashion",EBillBoardType.EBBT_FASHION},
        {"Btn_Wing",EBillBoardType.EBBT_WING},
        {"Btn_FuWen",EBillBoardType.EBBT_FUWEN},
        {"Btn_Fanily",EBillBoardType.EBBT_FAMILY_FIGHT}, //军团战力
        {"Btn_SouthMember", EBillBoardType.EBBT_SOUTH_MEMBER},  // 南蛮成员
        {"Btn_SouthFamily", EBillBoardType.EBBT_SOUTH_FAMILY}, // 南蛮军团
    };

    private CharacterAnimPlayer m_player;

    /// <summary>
    /// Render camera created the first time a model is shown and kept until Destroy.
    /// </summary>
    private GameObject m_camera;

    /// <summary>
    /// Lets ShowModel assign the render texture and material only once; Destroy sets it back to
    /// true so a rebuilt panel assigns them again.
    /// </summary>
    private bool isShowTexture = true;

    public RankingListSysUI(GameObject panel, IRankingList callBack)
    {
        m_callBack = callBack;
        m_rankingPanel = panel;

        foreach (var item in m_toggleNameDic)
        {
            GameObject toggleGo = TGCommonFunc.GetGameObjectByName(m_rankingPanel, item.Key);
            TGCommonFunc.AddBtnMsg(toggleGo, this.OnClickToggle);
        }
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_rankingPanel, "Grid");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_rankingPanel, "RankingList");
        m_itemList = new List<RankingListItem>();
        m_myRankingItem = new RankingListItem(TGCommonFunc.GetGameObjectByName(m_rankingPanel, "MyRankingInfo"), m_callBack);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_rankingPanel, "Button_Exit"), this.Exit);
        rankingListBtnGo = TGCommonFunc.GetGameObjectByName(m_rankingPanel, "RankBtnGrid");
        BarbarianRankBtnGo = TGCommonFunc.GetGameObjectByName(m_rankingPanel, "BarbarianRankBtnGrid");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rankingPanel, "Label_PlayerName");
        LevelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rankingPanel, "Label_Level");
        m_valueNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rankingPanel, "Label_Score");
        RoleTexture = TGCommonFunc.GetComponentByName<UITexture>(m_rankingPanel, "RoleTexture");
        noneModel = TGCommonFunc.GetGameObjectByName(m_rankingPanel, "NoneModel");
        // Hidden until ShowModel decides whether a model exists.
        noneModel.SetActive(false);

        // Two handlers on the same object, one for press and one for release, together toggle
        // isSpin.
        TGCommonFunc.AddBtnMsg(RoleTexture.gameObject, (GameObject go) =>
         {
             isSpin = true;

         }, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(RoleTexture.gameObject, (GameObject go) =>
        {
            isSpin = false;

        }, UIButtonMsg.Trigger.OnRelease);
    }

    /// <summary>
    /// 按钮显示判断
    /// </summary>
    /// <param name="m_rankingType"></param>
    public void BtnsShow(int m_rankingType)    
    {
        // The two south boards show the barbarian button group; every other type shows the regular
        // group.
        if (m_rankingType == (int)EBillBoardType.EBBT_SOUTH_MEMBER ||
            m_rankingType == (int)EBillBoardType.EBBT_SOUTH_FAMILY)
        {
            rankingListBtnGo.SetActive(false);
            BarbarianRankBtnGo.SetActive(true);
        }
        else
        {
            rankingListBtnGo.SetActive(true);
            BarbarianRankBtnGo.SetActive(false);
        }
    }

    private void spinModel(GameObject go)
    {

    }

    /// <summary>
    /// The row GameObjects are children of the panel, so destroying the panel removes them; the
    /// rows themselves only drop their references in OnDestroy.
    /// </summary>
    public void Destroy()
    {
        if (m_rankingPanel != null)
        {
            GameObject.Destroy(m_rankingPanel);
            m_rankingPanel = null;
            m_grid = null;
            m_scrollView = null;
            m_valueNameLabel = null;
            LevelLabel = null;
            NameLabel = null;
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

        // Runs even when the panel was already null. The avatar and the render camera are
        // destroyed separately because the camera is created without a parent.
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

    /// <summary>
    /// data must not be null, because SetItemData reads data.isNull. The column headers switch to
    /// family wording for types 9 and 11.
    /// </summary>
    public void SetMyRankingData(RankingListItemData data)
    {
        m_myRankingItem.Show(true);
        m_myRankingItem.SetItemData(data);
        if (data.rankingType == 9)
        {
            NameLabel.text = "军团名";
            LevelLabel.text = "军团长"; 
        }
        else if (data.rankingType == 11)
        {
            NameLabel.text = "军团信息";
            LevelLabel.text = "军团元帅";
        }
        else
        {
            NameLabel.text = "玩家名称";
            LevelLabel.text = "等级";
        }
    }

    public void SetRankingList(List<RankingListItemData> datas, string valueName)
    {
        m_valueNameLabel.text = valueName;

        // Creates the 50-row pool on the first call. Later calls reuse it, so the list never shows
        // more than 50 rows.
        if (m_itemList.Count < 50)
        {
            for (int i = m_itemList.Count, iMax = 50; i < iMax; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("RankingSys/RankingItem", m_grid.gameObject);
                m_itemList.Add(new RankingListItem(go, m_callBack));
            }
        }

        // Rows past the data become empty placeholders that still carry their rank. With 30
        // entries, rows 31 to 50 show the numbers 31 to 50.
        for (int i = datas.Count, iMax = m_itemList.Count; i < iMax; ++i)
        {
            m_itemList[i].Show(false, i + 1);
        }

        if (datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                m_itemList[i].Show(true);
                m_itemList[i].SetItemData(datas[i]);
                // The model follows the entry whose m_ranking is 1, not simply index 0. If no
                // entry has rank 1, ShowModel is not called and the current model stays.
                if (datas[i].m_ranking == 1)
                {
                    ShowModel(datas[i].modelData);
                }
            }
        }
        else
        {
            ShowModel(null);
        }

        // The rows changed, so the grid is laid out again and the scroll view is reset.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    /// <summary>
    /// Always destroys the current avatar first. Non-null data builds a new one; null shows the
    /// no-model placeholder and hides the role texture.
    /// </summary>
    private void ShowModel(PlayerModelInfoData modelData)
    {
        if (m_player != null)
        {
            GameObject.Destroy(m_player.GetAvatar());
            m_player = null;
        }

        if (modelData != null)
        {
            if (m_camera == null)
            {
                m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
            }

            m_player = new CharacterAnimPlayer(modelData, "TemplateController", null);
            // The avatar is placed at a zero position and rotation with the shared render camera.
            m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
        }

        noneModel.SetActive(!(modelData != null));
        RoleTexture.gameObject.SetActive((modelData != null));
        if (isShowTexture)
        {
            // Loaded once per panel lifetime because of the isShowTexture flag.
            RoleTexture.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>("ShareTexture/SystemUseRenderTexture");
            RoleTexture.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("ShareTexture/SystemUseRender_Material");
            isShowTexture = false;
        }
    }

    /// <summary>
    /// Turns every pooled row into an empty placeholder with no rank number, and hides the player's
    /// own row.
    /// </summary>
    public void SetEmpty()
    {
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            m_itemList[i].Show(false);
        }
        m_myRankingItem.Show(false);
    }

    private void OnClickToggle(GameObject go)
    {
        // Clicks on objects whose names are not in the map are ignored.
        if (m_toggleNameDic.ContainsKey(go.name))
        {
            m_callBack.OnClickToggle(m_toggleNameDic[go.name]);
        }
    }

    private void Exit(GameObject go)
    {
        m_callBack.Exit();
    }

    public void OnUpdate()
    {
        if (m_player != null && isSpin)
        {
            // Sets the angle directly from the mouse's pixel x rather than adding to it. With the
            // mouse at x = 90, the model's y rotation becomes -90 degrees.
            m_player.GetAvatar().transform.rotation = Quaternion.Euler(0, -Input.mousePosition.x, 0);
        }
    }

}

/// <summary>
/// Data for one leaderboard row. Player boards use name, level and scores. Types 9 and 11 use the
/// family fields. isNull marks a row that shows desc instead of data. A negative m_score2 means
/// only m_score is shown, and the type 11 popup reads the member count from m_score2.
/// </summary>
public class RankingListItemData
{
    public long m_ID;
    public int m_level;
    public string m_name;
    public int m_score;
    public int m_score2;
    public int m_vip;
    public int m_ranking;
    public string m_headSprite;
    public int m_appfrom;
    public int m_loginfrom;
    public int m_tencvipflag;
    public string family_name;
    public string family_leadName;
    public int family_fight;
    public int rankingType;
    public string familyDesc;
    public bool isNull;
    public string desc;

    public PlayerModelInfoData modelData;
}

public class RankingListItem
{
    private IRankingList m_callBack;

    private GameObject m_item;

    private UISprite m_rankingSprite;

    private UILabel m_rankingLabel;

    private UILabel m_levelLabel;

    private UILabel m_playerNameLabel;

    private UILabel m_scoreLabel;

    /// <summary>
    /// Kept so a click can hand the row's data to the callback; Show(false) clears it.
    /// </summary>
    private RankingListItemData itemData;

    private UISprite qqVipIcon;
    private UISprite StartCenter;
    private UILabel StartDes;

    private GameObject haveWidget;
    private GameObject noneWidget;

    private UILabel nullLabel;

    private GameObject meGo;

    public RankingListItem(GameObject go, IRankingList callBack)
    {
        m_callBack = callBack;
        m_item = go;
        m_rankingSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Rank_Icon");
        m_rankingLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Rank");
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Level");
        m_playerNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Lable_PlayerName");
        m_scoreLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Score");
        qqVipIcon = TGCommonFunc.GetComponentByName<UISprite>(m_item, "QQVipIcon");
        StartCenter = TGCommonFunc.GetComponentByName<UISprite>(m_item, "StartCenter");
        StartDes = TGCommonFunc.GetComponentByName<UILabel>(StartCenter.gameObject, "Label");
        
        StartCenter.gameObject.SetActive(false);
        qqVipIcon.gameObject.SetActive(false);
        haveWidget = TGCommonFunc.GetGameObjectByName(m_item, "have");
        noneWidget = TGCommonFunc.GetGameObjectByName(m_item, "none");
        nullLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "noneLabel");
        meGo = TGCommonFunc.GetGameObjectByName(m_item, "me");

        TGCommonFunc.AddBtnMsg(m_item, this.OnHeroClick);
    }

    /// <summary>
    /// An isNull row hides the data widgets and shows desc with the "未上榜" label. Otherwise ranks 1
    /// to 3 get a sprite and a color from RankingSysPredefine, and other ranks get a number in
    /// white.
    /// </summary>
    public void SetItemData(RankingListItemData data)
    {
        itemData = data;
        if(data.isNull)
        {
            haveWidget.gameObject.SetActive(false);
            nullLabel.gameObject.SetActive(true);
            nullLabel.text = data.desc;

            m_rankingSprite.gameObject.SetActive(false);
            m_rankingLabel.gameObject.SetActive(true);
            m_rankingLabel.text = "未上榜";

        }
        else
        {
            haveWidget.gameObject.SetActive(true);
            nullLabel.gameObject.SetActive(false);
            // Marks the row as the local player's by comparing names with the current player's
            // name.
            meGo.SetActive(data.m_name == game_client_.player_.playerName_);
            if (RankingSysPredefine.RankingSpriteDic.ContainsKey(data.m_ranking))
            {
                m_rankingSprite.gameObject.SetActive(true);
                m_rankingLabel.gameObject.SetActive(false);
                m_rankingSprite.spriteName = RankingSysPredefine.RankingSpriteDic[data.m_ranking];
            }
            else
            {
                m_rankingSprite.gameObject.SetActive(false);
                m_rankingLabel.gameObject.SetActive(true);
                // A rank of zero or below is shown as "未上榜" instead of a number.
                if (data.m_ranking <= 0)
                {
                    m_rankingLabel.text = "未上榜";
                }
                else
                {
                    m_rankingLabel.text = data.m_ranking.ToString();
                }
            }
            Color c = Color.white;
            if (RankingSysPredefine.RankingColorDic.ContainsKey(data.m_ranking))
            {
                c = RankingSysPredefine.RankingColorDic[data.m_ranking];
            }
            if (data.rankingType == 9)
            {
                m_playerNameLabel.text = data.family_name;
                m_levelLabel.text = data.family_leadName;
                int fight = data.family_fight;
                // Integer division drops the remainder: 123456 shows as "12万". Exactly 10000 stays
                // "10000", because the test is strictly greater.
                if (fight > 10000)
                {
                    // 大于1万时以万为单位显示
                    fight = fight / 10000;
                    m_scoreLabel.text = fight + "万";
                }
                else
                {
                    m_scoreLabel.text = fight.ToString();
                }
            }
            else if (data.rankingType == 11)
            {
                m_playerNameLabel.text = data.family_name;
                m_levelLabel.text = data.family_leadName; 
                m_scoreLabel.text = data.m_score.ToString();
            }
            else
            {
                m_levelLabel.text = string.Format("{0}级", data.m_level);
                m_playerNameLabel.text = data.m_name;
                // A negative m_score2 shows m_score alone. Otherwise both are shown, separated by
                // spaces; for example, 5 and 300 give "5      300".
                if (data.m_score2 < 0)
                {
                    m_scoreLabel.text = data.m_score.ToString();
                }
                else
                {
                    m_scoreLabel.text = data.m_score2 + "      " + data.m_score;
                }
            }
            m_rankingLabel.color = c;
            m_levelLabel.color = c;
            m_playerNameLabel.color = c;
            m_scoreLabel.color = c;
            // The star and VIP widgets are always hidden after filling.
            StartCenter.gameObject.SetActive(false);
            qqVipIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Always activates the row. Show(false) swaps to the empty widget and clears itemData so
    /// clicks stop. A positive rank writes the rank sprite or number onto that empty row.
    /// </summary>
    public void Show(bool show, int rank = 0)
    {
        m_item.SetActive(true);
        haveWidget.SetActive(show);
        noneWidget.SetActive(!show);
        if(!show)
        {
            itemData = null;
        }
        if (rank > 0 && !show)
        {
            if (RankingSysPredefine.RankingSpriteDic.ContainsKey(rank))
            {
                m_rankingSprite.gameObject.SetActive(true);
                m_rankingLabel.gameObject.SetActive(false);
                m_rankingSprite.spriteName = RankingSysPredefine.RankingSpriteDic[rank];
            }
            else
            {
                m_rankingSprite.gameObject.SetActive(false);
                m_rankingLabel.gameObject.SetActive(true);
                if (rank <= 0)
                {
                    m_rankingLabel.text = "未上榜";
                }
                else
                {
                    m_rankingLabel.text = rank.ToString();
                }
            }
        }
    }

    //隐藏UI
    public void HideUI(bool show)
    {
        m_item.SetActive(show);
    }

    private void OnHeroClick(GameObject go)
    {
        // An empty row has no itemData, so its clicks never reach the callback.
        if (itemData != null)
        {
            m_callBack.ClickPlayer(itemData);
        }
    }

    /// <summary>
    /// Only drops references; the GameObject itself is destroyed with its parent panel.
    /// </summary>
    public void OnDestroy()
    {
        m_item = null;
        m_rankingSprite = null;
        m_rankingLabel = null;
        m_levelLabel = null;
        m_playerNameLabel = null;
        m_scoreLabel = null;
        itemData = null;
        qqVipIcon = null;
        StartCenter = null;
        StartDes = null;
        haveWidget = null;
        noneWidget = null;
        meGo = null;
    }
}

public class RankFamilyInfoDialog
{
    private GameObject dialogGo;
    private GameObject m_parent;

    private UILabel familyLabel;
    private UILabel leadLabel;
    private UILabel rankLabel;
    private UILabel countLabel;
    private UILabel desclabel;

    public RankFamilyInfoDialog(GameObject parent)
    {
        m_parent = parent;
    }

    /// <summary>
    /// The popup is instantiated under the parent on the first call and reused afterwards. Clicking
    /// its "black" object hides it.
    /// </summary>
    public void Show(RankingListItemData itemData)
    {
        if (dialogGo == null)
        {
            dialogGo = PubMethod.GetInstanceGObyPath("RankingSys/RankFamilyDialog", m_parent);

            familyLabel = TGCommonFunc.GetComponentByName<UILabel>(dialogGo, "familyLabel");
            leadLabel = TGCommonFunc.GetComponentByName<UILabel>(dialogGo, "leadLabel");
            rankLabel = TGCommonFunc.GetComponentByName<UILabel>(dialogGo, "RankLabel");
            countLabel = TGCommonFunc.GetComponentByName<UILabel>(dialogGo, "countLabel");
            desclabel = TGCommonFunc.GetComponentByName<UILabel>(dialogGo, "desLabel");

            GameObject clickIndicate = TGCommonFunc.GetGameObjectByName(dialogGo, "black");
            TGCommonFunc.AddBtnMsg(clickIndicate, (GameObject btn) =>
            {
                dialogGo.SetActive(false);
            });
        }

        dialogGo.SetActive(true);

        familyLabel.text = itemData.family_name;
        leadLabel.text = itemData.family_leadName;
        rankLabel.text = itemData.m_ranking.ToString();
        // The member count comes from m_score2 for type 11 and from m_score otherwise. The maximum
        // comes from the family level in m_level.
        if (itemData.rankingType == 11)
        {
            countLabel.text = itemData.m_score2 + "/" +
                game_client_.getFamilyMaxMemberNum(itemData.m_level); //军团世界排行榜 人数用m_score2传1
        }
        else
        {
            countLabel.text = itemData.m_score + "/" +
                game_client_.getFamilyMaxMemberNum(itemData.m_level);
        }

        desclabel.text =
            Family.FamilySysChamber.FamilyChamberPredefine.StringPackageFunc(false, itemData.familyDesc);
    }
}

public class RankingSysPredefine
{
    /// <summary>
    /// 排行榜精灵表
    /// </summary>
    public static Dictionary<int, string> RankingSpriteDic = new Dictionary<int, string>()
    {
        {1,"ranking_no1"},
        {2,"ranking_no2"},
        {3,"ranking_no3"},
    };

    /// <summary>
    /// 排行榜字体颜色表
    /// </summary> 
    public static Dictionary<int, Color> RankingColorDic = new Dictionary<int, Color>()
    {
        {1,new Color(1.0f,233.0f/255.0f,87.0f/255.0f)},
        {2,new Color(224.0f/255.0f,82.0f/255.0f,254.0f/255.0f)},
        {3,new Color(23.0f/255.0f,198.0f/255.0f,1.0f)},
    };

    /// <summary>
    /// Score-column caption for each board type.
    /// </summary>
    public static readonly Dictionary<int, string> TypeToStrDic = new Dictionary<int, string>()
    {
        {(int)EBillBoardType.EBBT_CHARACTER,"总战力" },
        {(int)EBillBoardType.EBBT_COMBA_ATTR,"战斗力" },
        {(int)EBillBoardType.EBBT_ACTIVITY_STAR,"总星数" },
        {(int)EBillBoardType.EBBT_TEAM_ZHANLI,"战力" },
        {(int)EBillBoardType.EBBT_FASHION,"战力" },
        {(int)EBillBoardType.EBBT_WING,"战力" },
        {(int)EBillBoardType.EBBT_FUWEN,"战力" },
        {(int)EBillBoardType.EBBT_FAMILY_FIGHT,"总战力" },
        {(int)EBillBoardType.EBBT_PVE_CHALLEGE,"胜场" } ,
        {(int)EBillBoardType.EBBT_SOUTH_MEMBER,"击杀人数" },
        {(int)EBillBoardType.EBBT_SOUTH_FAMILY,"占领城池" }
    };

    /// <summary>
    /// Limit-system type checked for each board type. The two south boards have no entry here.
    /// </summary>
    public static Dictionary<int, ELimitSystemType> TypeTolimitSysDic = new Dictionary<int, ELimitSystemType>()
    {
        {(int)EBillBoardType.EBBT_CHARACTER,ELimitSystemType.E_BIG_MAP_STAR_RANK},
        {(int)EBillBoardType.EBBT_COMBA_ATTR,ELimitSystemType.E_HERO_FIGHTING},
        {(int)EBillBoardType.EBBT_ACTIVITY_STAR,ELimitSystemType.E_BIG_MAP_STAR_RANK},
        {(int)EBillBoardType.EBBT_TEAM_ZHANLI,ELimitSystemType.E_BIG_MAP_STAR_RANK},
        {(int)EBillBoardType.EBBT_PVE_CHALLEGE,ELimitSystemType.E_PVE_PASS_SCENE},
        {(int)EBillBoardType.EBBT_FASHION,ELimitSystemType.E_FASHION},
        {(int)EBillBoardType.EBBT_WING,ELimitSystemType.E_WING},
        {(int)EBillBoardType.EBBT_FUWEN,ELimitSystemType.E_FUWEN},
        {(int)EBillBoardType.EBBT_FAMILY_FIGHT,ELimitSystemType.E_FAMILY}
    };

    
}
