/*
 * Shows one war soul's upgrade details in a shared panel that switches between strengthen, star-up
 * and awaken modes and their break-through variants. The constructor finds every widget by child
 * name under a "Commonality" child of the given parent and caches it. SetData reads a
 * CommonalityData snapshot for one soul and type, then fills the labels, attribute rows, costs and
 * button layout. It also rebinds both buttons with closures over that snapshot. A click runs
 * diamond, material, coin and level checks before calling the constructor's callback, and the Play
 * methods replay effects afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 详情界面通用面板
/// </summary>
public class SoulInfoCommonalityPanel
{
    private GameObject m_go;
    //左右两功能两个按钮的x轴坐标
    private float m_moreOriginalPos;
    /// <summary>
    /// X position given to the More button in break and awaken modes; SetData reads it when laying
    /// out buttons.
    /// </summary>
    private float m_moreMovePos;
    /// <summary>
    /// X position of the single button read from the scene in the constructor; every mode except
    /// star-up puts the button back here.
    /// </summary>
    private float m_singleOriginalPos;
    //强化单次-20f-一键升星170f
    private float m_singleMovePos = -20f;

    /// <summary>
    /// Container under the root that holds the item box, the three mode sections and the attribute
    /// scroll view; most constructor lookups search under it.
    /// </summary>
    private GameObject m_infoGo;
    //战魂item
    private SoulItem m_soul;
    //战魂强化
    private GameObject m_strengthenInfo;
    private UILabel m_strengthenCurLev;
    private UILabel m_strengthenNextLev;
    private UILabel m_strengthenDes;
    /// <summary>
    /// Arrow sprite between the current and next strengthen level; it is hidden together with the
    /// next-level label when strengthen is full.
    /// </summary>
    private GameObject m_sprit;
    //战魂升星
    private GameObject m_upStarInfo;
    private Star m_upStarStar;
    private UILabel m_upStarDes;
    //战魂觉醒
    private GameObject m_awakenInfo;
    private UISprite m_awakenCurRank;
    private UISprite m_awakenNextRank;
    //属性列表
    private UIGrid m_attrisGrid;
    //操作
    private GameObject m_operationGo;
    //满级隐藏操作
    private GameObject m_levFullGO;
    /// <summary>
    /// Holds the guaranteed star-up toggle and its cost label; it is visible only in SAT_TYPE_STAR
    /// mode.
    /// </summary>
    private GameObject m_upStarToggerGo;
    private UIToggle m_upStarTogger;
    /// <summary>
    /// Shows data.m_guaranteeSucCount, the amount UpStarToggerClick compares with the player's
    /// money_.
    /// </summary>
    private UILabel m_upStarCost;
    //图标
    private UISprite m_costCoinSprite;
    private UISprite m_costItemSprite;

    private UILabel m_costCoinLabel;
    private UILabel m_costItemLabel;

    private GameObject m_btnSingle;
    private GameObject m_btnMore;

    private UILabel m_btnSingleLabel;
    private UILabel m_btnMoreLabel;
    //强化成功特效
    private GameObject m_strengthenFxu;
    //升星特效
    private GameObject m_upStarFxu;
    //属性显示变化特效
    private GameObject m_attrisUpFxu;

    /// <summary>
    /// Rows created by SetData are appended here, and the next SetData calls Destroy on each of
    /// them before it builds new rows.
    /// </summary>
    private List<AttriItem> m_attris;
    /// <summary>
    /// Toggle state saved after a click that reached the callback; SetData writes it back to the
    /// toggle, so the choice survives a refresh.
    /// </summary>
    private bool m_lastUse;

    /// <summary>
    /// Receives an operation code and the toggle value. The single button sends (int)type and the
    /// More button sends (int)type * 10, so a type whose int value is 2 sends 20 from More.
    /// </summary>
    private Action<int, bool> m_clickCall = null;
    #region 初始化

    //提示文本没有在配置表中配置 实现略复杂,暂时手动填写
    private int starRank;
    private int starStar;

    /// <summary>
    /// Keyed by the int value of the attribute type. SetData reads it with the indexer on
    /// (int)type, so every type that reaches that point needs an entry here.
    /// </summary>
    private Dictionary<int, string> m_tipsDic = new Dictionary<int, string>()
    {
        {2,"[ffe957]强化石[-]不足，无法强化\n（强化石可由[ffe957]试炼谷-国士无双[-]产出）"},
        {7,"[ffe957]强化突破石[-]不足，无法突破\n（强化突破石可由[ffe957]武将传[-]产出）"},
        {1,"武将传活动"},
        {6,"武将传和试练谷活动"},
        {3,"[ffe957]战魂觉醒石[-]不足，无法觉醒\n(战魂觉醒石可由[ffe957]探索宝箱[-]产出）"},
    };

    /// <summary>
    /// Uses the same keys as m_tipsDic and pairs each type value with a sub-system id.
    /// </summary>
    private Dictionary<int, ESubSys> m_sysDic = new Dictionary<int, ESubSys>()
    {
        {2,ESubSys. ESubSys_TrialValley},
        {7,ESubSys. ESubSys_WarSoulReset},
        {1,ESubSys. ESubSys_TrialValley},
        {6,ESubSys. ESubSys_TrialValley},
        {3,ESubSys. ESubSys_WarSoulAwaken},
    };

    /// <summary>
    /// Every lookup is by child name, so a renamed prefab child breaks the matching field. The
    /// click callback is only stored here and is first used by the button handlers that SetData
    /// binds.
    /// </summary>
    public SoulInfoCommonalityPanel(GameObject parent, Action<int, bool> call)
    {
        m_clickCall = call;
        
        m_go = TGCommonFunc.GetGameObjectByName(parent,"Commonality");
        m_infoGo = TGCommonFunc.GetGameObjectByName(m_go,"Info");

        m_attrisUpFxu = TGCommonFunc.GetGameObjectByName(m_infoGo,"FXU_SoulType_AttributeChange");

        GameObject item = TGCommonFunc.GetGameObjectByName(m_infoGo, "Panel_ItemBox");

        m_strengthenFxu = TGCommonFunc.GetGameObjectByName(item, "LightBox");
        m_soul = new SoulItem(item.transform,-1);
        // Instantiates the star-up effect under the soul icon and hides it. Resetting its local
        // position and scale makes it sit centred at unit size on the icon, and PlayUpStarFxu then
        // only toggles it.
        m_upStarFxu = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_SoulUpStar", m_soul.m_go);
        m_upStarFxu.SetActive(false);
        m_upStarFxu.transform.localPosition = Vector3.zero;
        m_upStarFxu.transform.localScale = Vector3.one;

        m_strengthenInfo = TGCommonFunc.GetGameObjectByName(m_infoGo,"Strengthen");
        m_strengthenCurLev = TGCommonFunc.GetComponentByName<UILabel>(m_strengthenInfo,"Cur");
        m_strengthenNextLev = TGCommonFunc.GetComponentByName<UILabel>(m_strengthenInfo, "Next");
        m_sprit = TGCommonFunc.GetGameObjectByName(m_strengthenInfo, "Sprite");

        m_strengthenDes = TGCommonFunc.GetComponentByName<UILabel>(m_strengthenInfo,"Des");

        m_upStarInfo = TGCommonFunc.GetGameObjectByName(m_infoGo,"UpStar");
        m_upStarStar = new Star(m_upStarInfo);
        m_upStarDes = TGCommonFunc.GetComponentByName<UILabel>(m_upStarInfo, "Des");

        m_awakenInfo = TGCommonFunc.GetGameObjectByName(m_infoGo,"Awaken");
        m_awakenCurRank = TGCommonFunc.GetComponentByName<UISprite>(m_awakenInfo, "CurRank");
        m_awakenNextRank = TGCommonFunc.GetComponentByName<UISprite>(m_awakenInfo, "NextRank");

        GameObject attris = TGCommonFunc.GetGameObjectByName(m_infoGo, "AttrisScrollView");
        m_attrisGrid = TGCommonFunc.GetComponentByName<UIGrid>(attris,"AttrisGrid");

        
        m_levFullGO = TGCommonFunc.GetGameObjectByName(m_go, "LevFull");
        m_operationGo = TGCommonFunc.GetGameObjectByName(m_go,"Operation");

        m_upStarToggerGo = TGCommonFunc.GetGameObjectByName(m_operationGo, "UpStarTogger");
        m_upStarTogger = TGCommonFunc.GetComponentByName<UIToggle>(m_upStarToggerGo,"Toggle");
        m_upStarCost = TGCommonFunc.GetComponentByName<UILabel>(m_upStarToggerGo,"NeedCoin");

        m_costCoinSprite = TGCommonFunc.GetComponentByName<UISprite>(m_operationGo, "Sprite_IntensifySingle");
        m_costItemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_operationGo, "Sprite_IntensifyMore");

        m_costCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_operationGo, "Label_IntensifySingle");
        m_costItemLabel = TGCommonFunc.GetComponentByName<UILabel>(m_operationGo, "Label_IntensifyMore");

        m_btnSingle = TGCommonFunc.GetGameObjectByName(m_operationGo, "Btn_IntensifySingle");
        // Both x positions are read before any SetData moves the buttons, so later layouts can
        // restore them.
        m_singleOriginalPos = m_btnSingle.transform.localPosition.x;
        m_btnMore = TGCommonFunc.GetGameObjectByName(m_operationGo, "Btn_IntensifyMore");
        m_moreOriginalPos = m_btnMore.transform.localPosition.x;

        m_btnSingleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_btnSingle, "Label_info");
        m_btnMoreLabel = TGCommonFunc.GetComponentByName<UILabel>(m_btnMore, "Label_info");

        m_attris = new List<AttriItem>();
    }

    #endregion

    #region 对外方法
    /// <summary>
    /// 战魂类型分发
    /// </summary>
    /// <param name="type"></param>
    public void SetData(int id,GameClient.EWarSoulAttriType type)
    {
        // Restores the last toggle choice before the handlers are rebound for this refresh.
        m_upStarTogger.value = m_lastUse;

        // Both effects start hidden so they appear only when a Play method is called after an
        // operation.
        m_strengthenFxu.SetActive(false);
        m_attrisUpFxu.SetActive(false);
        // The button closures at the end capture this snapshot. Clicks therefore judge costs by
        // the values read here until the next SetData.
        CommonalityData data = SoulDataHelp.GetSoulDataByType(type,id,false);

        //改变主界面判断全部满级
        if (data.m_strengthenFull == 1)
        {
            // A level that is already full is not treated as waiting for a break-through, so the
            // break flags are cleared here.
            data.m_strengthenBreak = false;
        }
        if(data.m_upStarFull == 1)
        {
            data.m_upStarBreak = false;
        }

        // Shows the full-level block early when the requested mode is maxed; the isFull result at
        // the end of the method sets both objects again.
        if(data.m_awakenFull == 1 && type == GameClient.EWarSoulAttriType.SAT_AWAKEN || 
            data.m_strengthenFull == 1 && type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER ||
            data.m_upStarFull == 1 && type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR)
        {
            m_operationGo.SetActive(false);
            m_levFullGO.SetActive(true);
        }

        // From here on every branch uses the type reported by the data object, not the argument.
        type = data.m_type;

        WarSoulBag warSoulBag = GameClient.game_client_.war_soul_bag_;
        // Returns with the effects and possibly the full-level block already changed, and with the
        // old button handlers still bound.
        if (warSoulBag == null)
            return;
        LanguageMap language = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        TGPropIconDataMap propIcon = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        bool isFull = false;

        //战魂item
        int showType = 0;
        List<int> keys = new List<int>(warSoulBag.all_war_soul_.Keys);
        // showType becomes 1 only when the bag holds this id; otherwise the soul item keeps its
        // previous content.
        if (keys.Contains(id))
        {
            showType = 1;
        }

        if (showType == 1)
        {
            m_soul.SetData(showType, warSoulBag.all_war_soul_[id]);
        }


        // Chooses which of the soul's attribute maps supplies the current values. Awaken mode
        // merges the strengthen-awaken and star-awaken maps, and Dictionary.Add throws if both
        // contain the same attribute index.
        Dictionary<int, GameClient.SAttriPair> attriMap;
        if (type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER ||
            type == GameClient.EWarSoulAttriType.SAT_BREAK_POWER)
        {
            attriMap = warSoulBag.all_war_soul_[id].strengthen_attri_map_;

        }
        else if(type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR ||
            type == GameClient.EWarSoulAttriType.SAT_BREAK_STAR)
        {
            attriMap = warSoulBag.all_war_soul_[id].star_attri_map_;
        }
        else
        {
            attriMap = new Dictionary<int, GameClient.SAttriPair>();
            foreach(KeyValuePair<int,GameClient.SAttriPair> kv in warSoulBag.all_war_soul_[id].strengthen_awaken_attri_map_)
            {
                attriMap.Add(kv.Key,kv.Value);
            }
            foreach (KeyValuePair<int, GameClient.SAttriPair> kv in warSoulBag.all_war_soul_[id].star_awaken_attri_map_)
            {
                attriMap.Add(kv.Key, kv.Value);
            }
        }

        string singleTxt = String.Empty;
        string moreTxt = string.Empty;

        if (type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER )
        {
            singleTxt = "强化1次";
            moreTxt = "一键强化";
            if(data.m_strengthenFull == 1)
            {
                // Requests the same data again in full state; the new object replaces the one the
                // closures will capture.
                data = SoulDataHelp.GetSoulDataByType(type, id,false);
                isFull = true;
            }

            m_strengthenCurLev.text = data.m_strengthenLev  + "级";
            // At full level only the current level is shown; the next-level label and arrow are
            // hidden.
            m_strengthenNextLev.gameObject.SetActive(data.m_strengthenFull != 1);
            m_sprit.SetActive(data.m_strengthenFull != 1);
            m_strengthenNextLev.text = data.m_nextStrengthenLev + "级";
            m_strengthenDes.text = data.m_des;
        }
        else if (type == GameClient.EWarSoulAttriType.SAT_BREAK_POWER)
        {
            moreTxt = "强化突破";
            m_strengthenCurLev.text = data.m_strengthenLev + "级";
            if(data.m_strengthenFull == 1)
            {
                // In break mode at full strengthen, the next label is one above the current level,
                // so level 40 shows 41.
                m_strengthenNextLev.text = (data.m_strengthenLev + 1) + "级";
            }
            else
            {
                m_strengthenNextLev.text = data.m_nextStrengthenLev + "级";
            }
        }
        else if (type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR)
        {
            singleTxt = "升星1次";
            moreTxt = "一键升星";

            if(data.m_upStarFull == 1)
            {
                data = SoulDataHelp.GetSoulDataByType(type, id, false);
                isFull = true;
            }

            m_upStarDes.text = data.m_des;
            starRank = data.m_starRank;
            starStar = data.m_starStar;
            // Copied into a local so the toggle handler keeps the cost from this refresh.
            int costCount = data.m_guaranteeSucCount;
            TGCommonFunc.ChangeBtnMsg(m_upStarTogger.gameObject, delegate(GameObject btn)
            {
                UpStarToggerClick(costCount, ETipWindownType.DiamondLack);
            }, UIButtonMsg.Trigger.OnClick);
            m_upStarCost.text = data.m_guaranteeSucCount.ToString();
        }
        else if (type == GameClient.EWarSoulAttriType.SAT_BREAK_STAR)
        {
            starRank = data.m_starRank;
            starStar = data.m_starStar;

            moreTxt = "升星突破";
        }
        else if (type == GameClient.EWarSoulAttriType.SAT_AWAKEN)
        {
            moreTxt = "觉 醒";
            // The rank sprite is named from the level. Levels above 10 double the width from 40 to
            // 80, so level 12 uses "txt_12" at width 80 and level 9 uses width 40.
            m_awakenCurRank.spriteName = "txt_"+data.m_awakenLev;
            int currWidth = 40;
            int nextWidth = 40;
            if(data.m_awakenLev > 10)
            {
                currWidth *= 2;
            }
            m_awakenCurRank.width = currWidth;

            //满级处理
            if(data.m_awakenFull == 1)
            {
                isFull = true;
                // At full awaken there is no next rank, so only the current rank sprite stays
                // visible.
                m_awakenNextRank.gameObject.SetActive(false);
            }
            else
            {
                m_awakenNextRank.gameObject.SetActive(true);
                if (data.m_nextAwakenLev > 10)
                {
                    nextWidth *= 2;
                }
                m_awakenNextRank.width = nextWidth;
                m_awakenNextRank.spriteName = "txt_" + data.m_nextAwakenLev;
            }

        }
        //属性列表
        DestroyAttris();
        string attriName = string.Empty;
        int value = 0;
        int nextValue = 0;
        int offsettValue = 0;
        string iconStr = string.Empty;
        // With no attribute data the grid stays empty after DestroyAttris.
        if (data.m_attridata != null)
        {
            if (m_attris.Count != 0)
            {
                for (int i = 0; i < m_attris.Count; i++)
                {
                    m_attris[i].Destroy();
                }
            }
            for (int i = 0; i < data.m_attridata.Count; i++)
            {
                AttriItem item = new AttriItem(m_attrisGrid.gameObject,i);
                string name = EldaRaCore.GetIntance().getPropName(data.m_attridata[i].attri_index_);
                if (string.IsNullOrEmpty(name))
                    continue;

                if (language != null)
                {
                    attriName = language.Translate(name,true);
                }

                // Without the prop icon table the loop stops, so no rows after this point are
                // filled.
                if (propIcon == null)
                {
                    break;
                }
                iconStr = propIcon.GetPropIconData(name).m_icon;

                // The current value comes from the chosen map by attribute index, so that index
                // must exist in the map.
                value = attriMap[data.m_attridata[i].attri_index_].attri_value_;
                // At full level the row shows no gain: the offset is 0 and the next value is -1.
                // Otherwise the next value is current plus gain, so 120 + 15 gives 135.
                if (isFull)
                {
                    offsettValue = 0;
                    nextValue = -1;
                }
                else
                {
                    offsettValue = data.m_attridata[i].attri_value_;
                    nextValue = value + offsettValue;
                }
                item.SetData(attriName, value, nextValue, offsettValue, iconStr,i);
                m_attris.Add(item);
            }
            //处理属性显示不统一
            if (data.m_attridata.Count < 5)
            {
                for (int i = data.m_attridata.Count; i < 5; i++)
                {
                    AttriItem item = new AttriItem(m_attrisGrid.gameObject, i);
                    item.SetData(i);
                }
            }
            // Asks the grid to lay out its children again after rows were destroyed and added.
            m_attrisGrid.repositionNow = true;

        }
        //显示
        m_strengthenInfo.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER || type == GameClient.EWarSoulAttriType.SAT_BREAK_POWER);
        // Only the normal modes show the description text; the break-through variants show just
        // the level or star section.
        m_strengthenDes.gameObject.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER);
        m_upStarInfo.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR || type == GameClient.EWarSoulAttriType.SAT_BREAK_STAR);
        m_upStarDes.gameObject.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR);
        m_upStarToggerGo.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR);
        m_awakenInfo.SetActive(type == GameClient.EWarSoulAttriType.SAT_AWAKEN);
        // Break and awaken modes have only the More button.
        m_btnSingle.SetActive(type == GameClient.EWarSoulAttriType.SAT_TYPE_POWER || type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR);


        

        // Star-up places the buttons at -20 and 170. Break and awaken modes use m_moreMovePos for
        // More, and strengthen mode keeps both original positions.
        float moreCurrPos = (type == GameClient.EWarSoulAttriType.SAT_BREAK_POWER || 
            type == GameClient.EWarSoulAttriType.SAT_BREAK_STAR || 
            type == GameClient.EWarSoulAttriType.SAT_AWAKEN)? m_moreMovePos : m_moreOriginalPos;
        if(type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR)
        {
            moreCurrPos = 170;
        }
        float singleCurrPos = (type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR) ? 
            m_singleMovePos : m_singleOriginalPos;

        m_btnMore.transform.localPosition = new Vector3(moreCurrPos,
            m_btnMore.transform.localPosition.y,m_btnMore.transform.localPosition.z);
        m_btnSingle.transform.localPosition = new Vector3(singleCurrPos,
            m_btnSingle.transform.localPosition.y, m_btnSingle.transform.localPosition.z);

        m_btnSingleLabel.text = singleTxt;
        m_btnMoreLabel.text = moreTxt;

        //消耗
        string txt = data.m_cost.ToString();
        // Coin cost turns red when it exceeds the coin the player has.
        if (data.m_cost > data.m_have)
        {
            txt = string.Format("[ff3a68]{0}[-]", txt);
        }
        m_costCoinLabel.text = txt;
        // Stone cost reads have/cost, for example "3/5", and turns red when the cost is greater.
        txt = string.Format("{0}/{1}", data.m_haveStone, data.m_costStone);
        if(data.m_costStone > data.m_haveStone)
        {
            txt = string.Format("[ff3a68]{0}[-]", txt);
        }
        m_costItemLabel.text = txt;

        // The stone icon keeps its previous atlas and sprite when the data has no stone entry.
        if(data.m_stoneData != null)
        {
            m_costItemSprite.atlas = data.m_stoneData.UseAtlas;
            m_costItemSprite.spriteName = data.m_stoneData.ItemIcon;
        }
        // The final visibility follows isFull, which is set only in the normal modes and awaken.
        // In break modes it stays false.
        m_operationGo.SetActive(!isFull);
        m_levFullGO.SetActive(isFull);

        #region 按钮事件处理

        //跳转文本显示
        
        string tips = string.Format("材料不足，可从{0}获得", m_tipsDic[(int)type]);

        // Checks run in order: guaranteed diamond cost when the toggle is on, then stone, coin and
        // level. Each failure opens its dialog and returns before the callback.
        TGCommonFunc.ChangeBtnMsg(m_btnSingle, delegate (GameObject btn)
        {
            //判断是否一键升星跳转
            if (type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR && m_upStarTogger.value)
            {
                if(!UpStarToggerClick(data.m_guaranteeSucCount, ETipWindownType.DiamondLack))
                {
                    return;
                }

            }
            //判断觉醒石有没有
            if (!data.m_upLevStonMaker)
            {
                // The stone id is cast to UInt16 for the get-path dialog, so it must fit in
                // 0–65535.
                PublicDialogSys.GetInstance().ShowGetPathDialog((UInt16)data.m_stoneId, 0, null);
                return;
            }

            //判断金币
            if (!data.m_upLevCoinMaker)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.cost_silver, null);
                return;
            }
            if(data.m_LimitLev > GameClient.game_client_.player_.player_level_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("需达到{0}级",data.m_LimitLev));
                return;
            }
            m_clickCall((int)type, m_upStarTogger.value);

            // The toggle choice is remembered only when the callback was reached.
            m_lastUse = m_upStarTogger.value;


        }, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.ChangeBtnMsg(m_btnMore,delegate(GameObject btn) 
            {
            bool isCoinFalse = false;
            bool isStoneFalse = false;
            //判断是否一键升星跳转
            if (type == GameClient.EWarSoulAttriType.SAT_TYPE_STAR && m_upStarTogger.value)
            {
                if (!UpStarToggerClick(data.m_guaranteeSucCount, ETipWindownType.DiamondLack))
                {
                    return;
                }

            }
            // Coin and stone checks apply only when m_opertionCountMax is zero or less. If both
            // fail, the coin dialog is shown first.
            if (data.m_opertionCountMax <= 0 )
            {
                if(!data.m_upLevStonMoreMaker)
                {
                    isStoneFalse = true;
                }
                if(!data.m_upLevCoinMoreMaker)
                {
                    isCoinFalse = true;
                }
            }
            if (isCoinFalse)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.cost_silver, null);
                return;
            }
            else if(isStoneFalse)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog((UInt16)data.m_stoneId, 0, null);
                return;
            }
            if(data.m_LimitLev > GameClient.game_client_.player_.player_level_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("需达到{0}级", data.m_LimitLev));
                return;
            }
            // The repeat count is capped at 10, so 23 becomes 10 and 4 stays 4. It is stored in a
            // static field before the callback reads it.
            SoulSysPredefine.m_operationCount = data.m_opertionCountMax > 10 ? 10 : data.m_opertionCountMax;
            m_clickCall((int)type * 10, m_upStarTogger.value);
            m_lastUse = m_upStarTogger.value;
         }, UIButtonMsg.Trigger.OnClick);

        #endregion
    }

    /// <summary>
    /// 显隐面板
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        // Does nothing after DestroyPanel has destroyed the root.
        if(m_go != null)
        {
            m_go.SetActive(active);
        }
    }

    /// <summary>
    /// 强化动
    /// </summary>
    public void PlayStrengthenFxu()
    {
        if(m_strengthenFxu != null)
        {
            // Turning the effect off and on again restarts it, even when it is already showing.
            m_strengthenFxu.SetActive(false);
            m_strengthenFxu.SetActive(true);
        }
    }

    /// <summary>
    /// 升星动画
    /// </summary>
    public void PlayUpStarFxu()
    {
        if(m_upStarFxu != null)
        {
            // The effect stays visible for 3 seconds. The callback kills its own timer through
            // tmpId, which the closure reads after SetTimer has assigned it.
            m_upStarFxu.SetActive(true);
            int tmpId = -1;
            tmpId = TimerHelper.SetTimer(() =>
            {
                // DestroyPanel may null the effect while the timer runs, so the callback checks
                // again before hiding it.
                if (m_upStarFxu != null)
                {
                    m_upStarFxu.SetActive(false);
                }
                TimerHelper.KillTimer(tmpId);
            }, 3f);
        }
    }

    /// <summary>
    /// 属性增加动画
    /// </summary>
    public void PlayAttrsUpFxu()
    {
        if(m_attrisUpFxu != null)
        {
            m_attrisUpFxu.SetActive(false);
            m_attrisUpFxu.SetActive(true);
        }
    }

    /// <summary>
    /// 星星数增加
    /// </summary>
    public void playStarUp()
    {
        // Uses the rank and star values cached by the last star-mode SetData; before any such call
        // both are 0.
        int[] values = {starRank,starStar};
        m_upStarStar.starCount = values;
    }
    /// <summary>
    /// 销毁面板
    /// </summary>
    public void DestroyPanel()
    {
        if(m_go != null)
        {
            // Destroys the whole panel hierarchy, and nulls references so later Play calls pass
            // their null checks and do nothing.
            GameObject.Destroy(m_go);
            m_strengthenInfo = null;
            m_upStarInfo = null;
            m_awakenInfo = null;
            m_operationGo = null;
            m_levFullGO = null;
            m_attrisUpFxu = null;
            m_upStarFxu = null;
            m_strengthenFxu = null;
        }
    }
    #endregion

    #region 内部方法
    private void  DestroyAttris()
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount stays the same during
        // the loop and each child is visited once.
        if(m_attrisGrid != null)
        {
            for(int i = 0; i < m_attrisGrid.transform.childCount; i++)
            {
                GameObject.Destroy(m_attrisGrid.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 忠魂升星跳转返回值
    /// </summary>
    /// <param name="costCount"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private bool UpStarToggerClick(int costCount, ETipWindownType type)
    {
        // Compares the guaranteed-success cost with the player's money_. When money is short it
        // shows the jump-or-tip window, unchecks the toggle and returns false.
        if (GameClient.game_client_.player_.money_ < costCount)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(type, string.Empty, "取 消",
                                                            "前 往");
            m_upStarTogger.value = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// 点击跳转到购买物品界面
    /// </summary>
    /// <param name="itemId">物品ID</param>
    /// <param name="needCount">购买个数</param>
    private void OnClickBuyItem(int itemId, int needCount)
    {
        // Builds the data for the buy dialog. The count is capped at 99 and the unit price comes
        // from a global variable; icon, name, owned count and quality are filled only when item
        // data is found.
        GameClient.ItemData item_data = EldaRaCore.GetIntance().getItemData((UInt16)itemId);
        BuyItemDialogUI.ItemData itemData = new BuyItemDialogUI.ItemData();
        itemData.Count = needCount;
        itemData.MaxCount = 99;
        itemData.Price = (int)GameClient.game_client_.getGlobalVar("GV_BuyWarSoulItemOfMoney");
        if(item_data != null)
        {
            itemData.ItemIcon = item_data.itemIcon_;
            itemData.ItemName = item_data.itemName_;
            itemData.OwnCount = EldaRaCore.GetIntance().item_bag_.getItemCount((UInt16)itemId);
            itemData.QualityBgName = PubMethod.GetQualityBGName(item_data.sitem_data_.quality_level_);
            itemData.UseAtlas = PubMethod.GetAtlasByAtlasName(item_data.itemAtlas_);
            itemData.Quality = item_data.sitem_data_.quality_level_;
        }
        PublicDialogSys.GetInstance().ShowBuyItemDialog(itemData, (DialogEventType type, object para) =>
        {
            if(type == DialogEventType.CenterBtn)
            {
                // The dialog returns the chosen count. The purchase command is sent only if money
                // covers price × count, so 3 items at 50 need 150.
                int buyCount = (int)para;
                if (EldaRaCore.GetIntance().player_.money_ >= itemData.Price * buyCount)
                {
                    Debug.Log(itemId);
                    Debug.Log(needCount);
                    EldaRaCore.HandleGMCmd(string.Format("buy_war_soul_item {0} {1}", buyCount, itemId));
                }
                else
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消",
                                "前 往");
                }
            }
        });
    }

    /// <summary>
    /// 跳转到获取途径界面
    /// </summary>
    /// <param name="id"></param>
    private void OnClickPathItem(int id)
    {
        // The id is cast to UInt16 and PathDialogEventCall receives the dialog's events.
        PublicDialogSys.GetInstance().ShowGetPathDialog((UInt16)id, PathDialogEventCall, ESubSys.ESubSys_WarSoulCall);
    }

    /// <summary>
    /// 获取途径回调
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj"></param>
    private void PathDialogEventCall(DialogEventType type, object obj)
    {
    }
    #endregion
}
