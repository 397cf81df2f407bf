/*
 * Builds view data for the war soul screens from the client's war soul bag, its config tables and
 * the player's item and currency counts. CommonalityData reads one soul's strengthen, up-star or
 * awaken row and works out display levels, costs, holdings, affordability flags and a batch count.
 * GetCurTypeData then turns that object into an unlocked or not answer from the row's leader level
 * limit. ResonanceData sums resonance attribute rows up to the current index and writes the next
 * requirement text. SoulDataHelp builds the activation checklist and, by running the steps above
 * for every soul, the red-dot states.
 */
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// One activation requirement row with its current value, target value, met flag and display text;
/// -1 marks a value that was never set.
/// </summary>
public class ActiveItemData
{
    public int m_id = -1;
    public string m_des = string.Empty;
    public int m_curValue = -1;
    public int m_limitValue = -1;

    public bool m_finish = false;
}

/// <summary>
/// Every field keeps its -1, false or empty default when the constructor returns early, so an m_id
/// of -1 means the soul was not found in the bag.
/// </summary>
public class CommonalityData
{
    public int m_id = -1;
    public EWarSoulAttriType m_type;
    public int m_strengthenLev = -1;
    public int m_nextStrengthenLev = -1;
    public bool m_strengthenBreak = false;
    public int m_starRank = -1;
    public int m_starStar = -1;
    public bool m_upStarBreak = false;
    public int m_strengthenFull = -1;
    public int m_upStarFull = -1;
    public int m_awakenFull = -1;
    public int m_awakenLev = -1;
    public int m_nextAwakenLev = -1;
    public int m_LimitLev = -1;
    public float m_sucProportion;
    public string m_des = string.Empty;
    public List<SAttriPair> m_attridata;
    public int m_have = -1;
    public int m_cost = -1;
    public ECostType m_costType;
    public int m_stoneId = -1;
    public EWarSoulAttriType m_stoneType;
    public ItemNormalData m_stoneData;
    public int m_haveStone = -1;
    public int m_costStone = -1;
    public ECostType m_guaranteeSucType;
    public int m_guaranteeSucCount = -1;
    public string m_costIcon = string.Empty;

    /// <summary>
    /// The Maker flags say whether held stones and coins cover one operation; the MoreMaker flags
    /// say whether they cover m_opertionCountMax operations. The breakthrough branches set only the
    /// MoreMaker pair.
    /// </summary>
    public int m_opertionCountMax = -1;
    public bool m_upLevStonMaker;
    public bool m_upLevStonMoreMaker;
    public bool m_upLevCoinMaker;
    public bool m_upLevCoinMoreMaker;

    /// <summary>
    /// Reads the soul's strengthen, star and awaken levels and records their display levels, then
    /// loads the row for the requested type to fill costs and attributes. With isLast, the
    /// requested type and any track whose full flag is 1 step back one level, so the data describes
    /// the previous level.
    /// </summary>
    public CommonalityData(EWarSoulAttriType type ,int id ,bool isLast = false)
    {
        m_type = type;
        WarSoulBag playerWar = GameClient.game_client_.war_soul_bag_;
        // A missing bag or a missing soul leaves every field except m_type at its default.
        if (playerWar == null)
            return;
        playerWarSoul war_soul = playerWar.all_war_soul_ == null ? null : playerWar.all_war_soul_[id];
        if (war_soul == null)
            return;
        SWarSoulStrengthen strengthenData = GameClient.game_client_.getWarSoulStrengthen(id, war_soul.strengthen_level_);
        m_id = id;

        if (strengthenData != null )
        {
            m_strengthenLev = strengthenData.display_level_;
        } 
        // The next strengthen display level is looked up only while strengthening is not full;
        // otherwise m_nextStrengthenLev stays -1.
        if (war_soul.strengthen_full_ == 0)
        {
            SWarSoulStrengthen strengthenDataNext = GameClient.game_client_.getWarSoulStrengthen(id, war_soul.strengthen_level_ + 1);
            if (strengthenDataNext != null)
            {
                m_nextStrengthenLev = strengthenDataNext.display_level_;
            }
        }

        int rank = war_soul.star_level_ / 10;
        int star = war_soul.star_level_ % 10;

        SWarSoulStar upStarData = GameClient.game_client_.getWarSoulStar(id, war_soul.star_level_);
        if (upStarData != null)
        {
            m_starRank = upStarData.rank_;
            m_starStar = upStarData.star_;
        }

        SWarSoulAwaken awakenData = GameClient.game_client_.getWarSoulAwaken(id, war_soul.awaken_level_);
        if (awakenData != null)
        {
            m_awakenLev = awakenData.display_level_;
        }

        // Unlike strengthen, the next awaken row is fetched whatever the full flag says; a missing
        // row leaves m_nextAwakenLev at -1.
        SWarSoulAwaken awakenDataNext = GameClient.game_client_.getWarSoulAwaken(id, war_soul.awaken_level_ + 1);
        if (awakenDataNext!=null )
        {
            m_nextAwakenLev = awakenDataNext.display_level_;
        }
       

        m_strengthenFull = war_soul.strengthen_full_;
        m_upStarFull = war_soul.star_full_;
        m_awakenFull = war_soul.awaken_full_;
        
        // These ids come from each row's own level field rather than straight from the soul, and
        // stay 0 when the row is missing; the detailed lookups for the chosen type further down
        // use them as keys.
        int strengthenLevId = 0;
        if (strengthenData != null)
        {
            strengthenLevId = strengthenData.strengthen_level_;
        }
        int upStarLevId = 0;
        if (upStarData != null)
        {
            upStarLevId = upStarData.star_level_;
        }
        int awakenLevId = 0;
        if (awakenData != null )
        {
            awakenLevId = awakenData.rank_level_;
        }

        // A full track steps back even when it is not the requested type. Display levels drop by
        // one even if the previous row is missing, while the ids switch only when it exists. For
        // stars only m_starStar is decremented and m_starRank is left as it was.
        if (isLast)
        {
            if (type == EWarSoulAttriType.STRENGTHEN || m_strengthenFull == 1)
            {
                SWarSoulStrengthen strengthenDataLast = GameClient.game_client_.getWarSoulStrengthen(id, war_soul.strengthen_level_ - 1);
                m_strengthenLev = m_strengthenLev - 1;
                if (strengthenDataLast != null)
                {
                    strengthenLevId = strengthenDataLast.strengthen_level_; 
                }
            }
            
            if (type == EWarSoulAttriType.UP_STAR || m_upStarFull == 1)
            {
                SWarSoulStar upStarDataLast = GameClient.game_client_.getWarSoulStar(id, war_soul.star_level_ - 1);
                m_starStar = m_starStar - 1;
                if (upStarDataLast != null )
                {
                    upStarLevId = upStarDataLast.star_level_;
                }
            }

            if (type == EWarSoulAttriType.AWAKEN || m_awakenFull == 1)
            {
                SWarSoulAwaken awakenDataLast = GameClient.game_client_.getWarSoulAwaken(id, war_soul.awaken_level_ - 1);
                m_awakenLev = m_awakenLev - 1;
                if(awakenDataLast!=null)
                {
                    awakenLevId = awakenDataLast.rank_level_;
                }
            }
        }

        if (type == EWarSoulAttriType.STRENGTHEN)
        {
            SWarSoulStrengthen data = GameClient.game_client_.getWarSoulStrengthen(id, strengthenLevId);

            if (data == null)
                return;

            // break_mark_ of 1 marks a breakthrough row, which uses break stones instead of the
            // normal cost item and gets no success rate text.
            m_strengthenBreak = data.break_mark_ == 1;
            m_LimitLev = data.leader_level_limit_;

            if (!m_strengthenBreak)
            {
                m_sucProportion = data.strengthen_ods_;
                // The rate is stored in ten-thousandths: a strengthen_ods_ of 7500 gives 7500 /
                // 10000 * 100 = 75, shown as 75%.
                m_des = string.Format("[85d8ff]强化成功率:[-][ffe957]{0}%[-]", m_sucProportion / 10000f * 100);

                m_costType = ECostType.ECT_MONEY;
                m_cost = data.cost_value_;
                m_have = SoulSysPredefine.GetCostCountByType(m_costType);
                m_stoneType = type;
                m_stoneId = data.cost_item_id_;
                m_stoneData = PubMethod.GetItemNormalData(m_stoneId, false);
                m_costStone = data.cost_item_count_;
                m_haveStone = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((ushort)m_stoneId);
                m_upLevStonMaker = m_costStone <= m_haveStone ? true : false;
                m_upLevCoinMaker = m_cost <= m_have ? true : false;

                // m_opertionCountMax is the smaller of the coin and stone quotients, and 0 when
                // either holding is short. Example: 1000 coins at 300 each gives 3 and 5 stones at
                // 2 each gives 2, so the maximum is 2.
                int cointCount = 0;
                int stonCount = 0;
                if(m_have>=m_cost)
                {
                    cointCount = m_have / m_cost;
                }
                if(m_haveStone>=m_costStone)
                {
                    stonCount = m_haveStone / m_costStone;
                }
                m_opertionCountMax = cointCount <= stonCount ? cointCount : stonCount;
                // With positive costs, cost times the floored count never exceeds the holding, so
                // both MoreMaker flags come out true here. A count of zero falls back to the
                // single-step flags.
                if (m_opertionCountMax > 0)
                {
                    m_upLevStonMoreMaker = m_costStone * m_opertionCountMax <= m_haveStone ? true : false;
                    m_upLevCoinMoreMaker = m_cost * m_opertionCountMax <= m_have ? true : false;
                }
                else
                {
                    m_upLevStonMoreMaker = m_upLevStonMaker;
                    m_upLevCoinMoreMaker = m_upLevCoinMaker;
                }
                

                m_attridata = new List<SAttriPair>();
                m_attridata = data.getStrengthenAttri();
            }
            else
            {
                // A breakthrough keeps the coin cost but swaps in break_stone_id_ and
                // break_stone_num_. The single-step Maker flags stay false, so affordability here
                // is read only from the MoreMaker pair.
                m_costType = ECostType.ECT_MONEY;
                m_cost = data.cost_value_;
                m_have = SoulSysPredefine.GetCostCountByType(m_costType);
                m_stoneType = type;
                m_stoneId = data.break_stone_id_;
                m_stoneData = PubMethod.GetItemNormalData(m_stoneId, false);
                m_costStone = data.break_stone_num_;
                m_haveStone = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((ushort)m_stoneId);
                m_upLevStonMoreMaker = m_costStone <= m_haveStone ? true : false;
                m_upLevCoinMoreMaker = m_cost <= m_have ? true : false;

                // A zero money cost leaves the stone count as the limit; a zero stone cost still
                // throws DivideByZeroException.
                int stonCount = m_haveStone / m_costStone;
                int cointCount = m_cost > 0 ? m_have / m_cost : stonCount;
                m_opertionCountMax = cointCount <= stonCount ? cointCount : stonCount;
                m_attridata = new List<SAttriPair>();
                m_attridata = data.getStrengthenAttri();

                // m_type is rewritten, so a caller that passed STRENGTHEN gets STRENGTHEN_BREAK
                // back, and GetCurTypeData handles it in the strengthen branch.
                m_type = EWarSoulAttriType.STRENGTHEN_BREAK;
            }
        }
        else if (type == EWarSoulAttriType.UP_STAR)
        {
            SWarSoulStar data = GameClient.game_client_.getWarSoulStar(id, upStarLevId);

            if (data == null)
                return;

            m_upStarBreak = data.break_mark_ == 1;
            m_LimitLev = data.leader_level_limit_;

            if (!m_upStarBreak)
            {
                m_sucProportion = data.star_up_ods_;
                m_des = string.Format("[85d8ff]升星成功率:[-][ffe957]{0}%[-]", m_sucProportion / 10000f * 100);

                //保险
                m_guaranteeSucType = ECostType.ECT_REDMARKET;
                // The guarantee is paid in ECT_REDMARKET currency. Its icon is resolved here, and
                // the amount needed comes from no_drop_level_money_num_ further down.
                m_costIcon = PubMethod.GetSpecialItemInfo(m_guaranteeSucType).Icon;
                //花费
                m_costType = ECostType.ECT_MONEY;
                m_cost = data.cost_value_;
                m_have = SoulSysPredefine.GetCostCountByType(m_costType);
                m_stoneType = type;
                m_stoneId = data.star_stone_id_;
                m_stoneData = PubMethod.GetItemNormalData(m_stoneId, false);
                m_costStone = data.star_stone_num_;
                m_haveStone = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((ushort)m_stoneId);
                m_upLevStonMaker = m_costStone <= m_haveStone ? true : false;
                m_upLevCoinMaker = m_cost <= m_have ? true : false;

                int cointCount = 0;
                int stonCount = 0;
                if (m_have >= m_cost)
                {
                    cointCount = m_have / m_cost;
                }
                if (m_haveStone >= m_costStone)
                {
                    stonCount = m_haveStone / m_costStone;
                }
                m_opertionCountMax = cointCount <= stonCount ? cointCount : stonCount;
                if (m_opertionCountMax>0)
                {
                    m_upLevStonMoreMaker = m_costStone * m_opertionCountMax <= m_haveStone ? true : false;
                    m_upLevCoinMoreMaker = m_cost * m_opertionCountMax <= m_have ? true : false;
                }
                else
                {
                    m_upLevStonMoreMaker = m_upLevStonMaker;
                    m_upLevCoinMoreMaker = m_upLevCoinMaker;
                }
                
                m_attridata = new List<SAttriPair>();
                m_attridata = data.getStarAttri();
                m_guaranteeSucCount = data.no_drop_level_money_num_;
            }
            else
            {
                // This has the same shape as the strengthen breakthrough but uses the guarded
                // quotients and sets no success rate or guarantee; the single-step Maker flags
                // stay false.
                m_costType = ECostType.ECT_MONEY;
                m_cost = data.cost_value_;
                m_have = SoulSysPredefine.GetCostCountByType(m_costType);
                m_stoneType = type;
                m_stoneId = data.star_break_stone_id_;
                m_stoneData = PubMethod.GetItemNormalData(m_stoneId, false);
                m_costStone = data.star_break_stone_num_;
                m_haveStone = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((ushort)m_stoneId);
                m_upLevStonMoreMaker = m_costStone <= m_haveStone ? true : false;
                m_upLevCoinMoreMaker = m_cost <= m_have ? true : false;
                int cointCount = 0;
                int stonCount = 0;
                if (m_have >= m_cost)
                {
                    cointCount = m_have / m_cost;
                }
                if (m_haveStone >= m_costStone)
                {
                    stonCount = m_haveStone / m_costStone;
                }
                m_opertionCountMax = cointCount <= stonCount ? cointCount : stonCount;
                m_attridata = new List<SAttriPair>();
                m_attridata = data.getStarAttri();

                // The type is reported as UP_STAR_BREAK, just as the strengthen case reports
                // STRENGTHEN_BREAK.
                m_type = EWarSoulAttriType.UP_STAR_BREAK;
            }
        }
        else if (type == EWarSoulAttriType.AWAKEN)
        {
            // Awaken has no breakthrough form and sets no success rate or batch count, so
            // m_opertionCountMax stays -1 and both flag pairs hold the same values.
            SWarSoulAwaken data = GameClient.game_client_.getWarSoulAwaken(id, awakenLevId);

            if (data == null)
                return;

            m_LimitLev = data.leader_level_limit_;

            m_costType = ECostType.ECT_MONEY;
            m_cost = data.cost_num_;
            m_have = SoulSysPredefine.GetCostCountByType(m_costType);
            m_stoneType = type;
            m_stoneId = data.awaken_stone_id_;
            m_stoneData = PubMethod.GetItemNormalData(m_stoneId, false);
            m_costStone = data.awaken_stone_num_;
            m_haveStone = EldaRaCore.GetIntance().GetDataMgr().GetItemBag().getItemCount((ushort)m_stoneId);
            m_upLevStonMoreMaker = m_costStone <= m_haveStone ? true : false;
            m_upLevCoinMoreMaker = m_cost <= m_have ? true : false;
            m_upLevStonMaker = m_costStone <= m_haveStone ? true : false;
            m_upLevCoinMaker = m_cost <= m_have ? true : false;

            // The combined list holds the strengthen attributes first, then the star attributes,
            // each in row order.
            List<SAttriPair> strengthenAttrs = data.getStrengthenAttri();
            List<SAttriPair> starAttrs = data.getStarAttri();
            m_attridata = new List<SAttriPair>();
            for (int index = 0; index < strengthenAttrs.Count; index++)
            {
                m_attridata.Add(strengthenAttrs[index]);
            }
            for (int index = 0; index < starAttrs.Count; index++)
            {
                m_attridata.Add(starAttrs[index]);
            }
        }
    }

    /// <summary>
    /// 定制返回该属性强化和升星类型界面
    /// </summary>
    public void GetCurTypeData(ref bool isUp)
    {
        // isUp becomes false when the track is full, and true when the row's leader level limit is
        // at or below the player level. In any other case it keeps the value the caller passed in.
        // Break and non-break rows get the same result, because both checks use the same level
        // test.
        if (m_type == EWarSoulAttriType.STRENGTHEN || m_type == EWarSoulAttriType.STRENGTHEN_BREAK)
        {
            if (m_strengthenFull == 1)
            {
                isUp = false;
                return;
            }

            if (m_strengthenBreak && m_LimitLev <= game_client_.player_.player_level_)
            {
                isUp = true;
                return;
            }

             // A constructor that returned early leaves m_LimitLev at -1, which passes this test.
             if (m_LimitLev <= game_client_.player_.player_level_)
             {
                isUp = true;
                return;
             }

        }
        else if (m_type == EWarSoulAttriType.UP_STAR || m_type == EWarSoulAttriType.UP_STAR_BREAK)
        {
            if (m_upStarFull == 1)
            {
                isUp = false;
                return;
            }

            if (m_upStarBreak && m_LimitLev <= game_client_.player_.player_level_)
            {
                isUp = true;
                return;
            }

            if (m_LimitLev <= game_client_.player_.player_level_)
            {
                isUp = true;
                return;
            }
        }
        else if (m_type == EWarSoulAttriType.AWAKEN)
        {
            if (m_awakenFull == 1)
            {
                isUp = false;
                return;
            }
            if (m_LimitLev <= game_client_.player_.player_level_)
            {
                isUp = true;
                return;
            }
                
        }
    }
}

/// <summary>
/// Holds a resonance level label, the attribute totals summed up to the current index (m_datas),
/// the next row's values (m_addDatas) and the requirement text.
/// </summary>
public class ResonanceData
{
    public string m_curLev = string.Empty;
    public int m_curLevCount = -1;
    public List<SAttriPair> m_datas;
    public List<int> m_addDatas;
    private int m_curSoulStrengthenIndex = -1;
    private int m_curSoulUpStarIndex = -1;
    public string m_des = string.Empty;
    public EWarSoulAttriType m_type;

    /// <summary>
    /// isNext moves both resonance indexes forward by one, so the data describes the following
    /// level.
    /// </summary>
    public ResonanceData(EWarSoulAttriType type ,bool isNext)
    {
        m_type = type;
        WarSoulBag playerWar = GameClient.game_client_.war_soul_bag_;
        m_curSoulStrengthenIndex = playerWar.strengthen_resonance_id_;
        m_curSoulUpStarIndex = playerWar.star_resonance_id_;
        m_datas = new List<SAttriPair>();
        m_addDatas = new List<int>();

        if (isNext)
        {
            m_curSoulStrengthenIndex++;
            m_curSoulUpStarIndex++;
        }

        if (type == EWarSoulAttriType.STRENGTHEN_RESONANCE)
        {
            SWarSoulStrengthenResonance curdata = GameClient.game_client_.getWarSoulStrengthenResonance(m_curSoulStrengthenIndex);

            // A missing row returns with m_curLev empty and both lists empty.
            if (curdata == null)
                return;

            m_curLevCount = curdata.display_level_;
            SWarSoulStrengthenResonance nextdata = GameClient.game_client_.getWarSoulStrengthenResonance(m_curSoulStrengthenIndex + 1);
           
            // m_addDatas takes the next row's values by position, matching the order of m_datas.
            if (nextdata != null)
            {
                List<SAttriPair> nextlist = nextdata.getStrengthenAttri();
                for (int q = 0; q < nextlist.Count; ++q)
                {
                    m_addDatas.Add(nextdata.getStrengthenAttri()[q].attri_value_);
                }

                m_curLev = string.Format("{0}级", m_curLevCount);
                // The required level is the display level of the strengthen row for id 1001,
                // looked up at the next resonance row's strengthen_level_.
                SWarSoulStrengthenResonance unLocklevdata = GameClient.game_client_.getWarSoulStrengthenResonance(m_curSoulStrengthenIndex + 1);
                if (unLocklevdata == null)
                {
                    m_des = "需求：[ff3a68]需要所有战魂达到满级[-]";
                }
                else
                {
                    int naxtLevUnLock = GameClient.game_client_.getWarSoulStrengthen(1001, unLocklevdata.strengthen_level_).display_level_;
                    m_des = "需求：[ff3a68]需要所有战魂达到" + naxtLevUnLock + "级[-]";
                }
            }
            else
            {
                // At the top resonance level the method returns before summing, so m_datas stays
                // empty.
                m_curLev = "满级";
                m_des = "需求：[ff3a68]已满级[-]";
                return;
            }
            

            // Rows 1 through the current index are summed position by position, with the first row
            // found seeding the list, so every row must list the same attributes in the same
            // order. The += writes into the pair objects taken from that first row. Example: rows
            // [atk 10, hp 50] and [atk 20, hp 80] at index 2 give [atk 30, hp 130].
            for (int index = 1; index <= m_curSoulStrengthenIndex; index++)
            {
                curdata = GameClient.game_client_.getWarSoulStrengthenResonance(index);
                if (curdata == null)
                    continue;

                List<SAttriPair> values = curdata.getStrengthenAttri();
                if (m_datas.Count > 0)
                {
                    for (int i = 0; i < values.Count; ++i)
                    {
                        m_datas[i].attri_value_ += values[i].attri_value_;
                    }
                }
                else
                {
                    for (int i = 0; i < values.Count; ++i)
                    {
                        m_datas.Add(values[i]);
                    }
                }
            }
        }
        else if (type == EWarSoulAttriType.UPSTAR_RESONANCE)
        {
            SWarSoulStarResonance data = GameClient.game_client_.getWarSoulStarResonanceOnIndex(m_curSoulUpStarIndex);
            // star is the colour digit of the current display level, set once the row is found.
            int star = m_curLevCount / 10;
            string desStar = string.Empty;
            // A missing current row is treated as the top level.
            if (data == null)
            {
                m_curLev = string.Format("满级");
                m_des = "需求：[ff3a68]已满级[-]";
                return;
            }
            m_curLevCount = data.display_level_;
            star = m_curLevCount / 10;

            SWarSoulStarResonance data2 = GameClient.game_client_.getWarSoulStarResonanceOnIndex(m_curSoulUpStarIndex + 1);
            // display_level_ splits into a tens digit for the colour name and a units digit for
            // the star count. For example, 23 gives 紫色 and 3, so the text asks for 紫色3星. A tens
            // digit above 4 leaves the colour text empty.
            if (data2 != null)
            {
                string des2 = string.Empty;
                int ds = data2.display_level_;
                int sid = ds / 10;
                int sds = ds % 10;
                if (sid == 0)
                    des2 = "绿色";
                else if (sid == 1)
                    des2 = "蓝色";
                else if (sid == 2)
                    des2 = "紫色";
                else if (sid == 3)
                    des2 = "橙色";
                else if (sid == 4)
                    des2 = "红色";

                m_des = "需求：[ff3a68]需要所有战魂达到"+des2 + sds + "星[-]";
            }
            else
            {
                // Unlike the strengthen branch, reaching the last row does not return, so the
                // current label and the totals are still filled.
                m_des = "需求：[ff3a68]需要所有战魂达到满级[-]";
            }

            if (star == 0)
                desStar = "绿色";
            else if (star == 1)
                desStar = "蓝色";
            else if (star == 2)
                desStar = "紫色";
            else if (star == 3)
                desStar = "橙色";
            else if (star == 4)
                desStar = "红色";
            m_curLev = string.Format("{0}{1}星", desStar, m_curLevCount % 10);

            // This uses the same positional summation as the strengthen branch, seeded from the
            // first row.
            for (int index = 1; index <= m_curSoulUpStarIndex; index++)
            {
                SWarSoulStarResonance uperdata = GameClient.game_client_.getWarSoulStarResonanceOnIndex(index);
                List<SAttriPair> values = uperdata.getStarAttri();
                if (m_datas.Count > 0)
                {
                    for (int i = 0; i < values.Count; ++i)
                    {
                        m_datas[i].attri_value_ += values[i].attri_value_;
                    }
                }
                else
                {
                    for (int i = 0; i < values.Count; ++i)
                    {
                        m_datas.Add(values[i]);
                    }
                }
            }
            // The next row's values are added only when one exists, so at the last level
            // m_addDatas stays empty.
            SWarSoulStarResonance naxtuperdata = GameClient.game_client_.getWarSoulStarResonanceOnIndex(m_curSoulUpStarIndex + 1);
            if (naxtuperdata != null)
            {
                List<SAttriPair> nextlist = naxtuperdata.getStarAttri();
                for (int q = 0; q < nextlist.Count; ++q)
                {
                    m_addDatas.Add(naxtuperdata.getStarAttri()[q].attri_value_);
                }
            }
        }
        else if (type == EWarSoulAttriType.ALLATTRI_RESONANCE)
        {
            // Totals for all souls are written into m_datas by the client. The level label and
            // requirement text stay empty, and the index shift from isNext has no effect here.
            game_client_.getAllWarSoulAttri(ref m_datas);
        }
    }
}

public class upLevAttriData
{
    public string m_des;
    public int m_cur;
    public int m_next;
    public int m_add;
}

public class SoulDataHelp
{
    /// <summary>
    /// Maps quality values 1 to 12 to the names used in the hero requirement text; looking up any
    /// other key throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<int, string> m_qualityNameDic = new Dictionary<int, string>
        {
        {1,"白色"},
        {2,"绿色"},
        {3,"绿+1"},
        {4,"蓝色"},
        {5,"蓝+1"},
        {6,"蓝+2"},
        {7,"紫色"},
        {8,"紫+1"},
        {9,"紫+2"},
        {10,"紫+3"},
        {11,"紫+4"},
        {12,"金色"},
        };

    /// <summary>
    /// Returns one soul's activation checklist in a fixed order: leader level, heroes at or above a
    /// quality, stage star total, hero count and last cleared chapter. Each met row gets the green
    /// tag and adds one to count, so active is true only when all five are met. A missing
    /// activation row gives an empty list and missing chapter tables give four rows; active stays
    /// false in both cases.
    /// </summary>
    public static List<ActiveItemData> GetActiveDataBySoulId(int id, out bool active)
    {
        SWarSoulActive data = GameClient.game_client_.getWarSoulActive(id);
        List<ActiveItemData> datas = new List<ActiveItemData>();
        List<bool> states = new List<bool>();
        int count = 0;
        active = false;

        if (data == null)
            return datas;

        //主角;
        ActiveItemData aitemdata = new ActiveItemData();
        aitemdata = GetActiveItemData(game_client_.player_.player_level_, data.leader_level_);
        aitemdata.m_des = string.Format("主角达到{0}级", aitemdata.m_limitValue);
        if (aitemdata.m_finish)
        {
            aitemdata.m_des = SetActiveDesColor(aitemdata.m_des);
            ++count;
        }
        datas.Add(aitemdata);
        states.Add(aitemdata.m_finish);

        //获得不低于指定品质的武将数量
        Dictionary<int, GameCard> cards = game_client_.card_bag_.GetActivedCards();
        int counts = 0;
        // Counts activated cards whose official rank reaches the required quality; for example,
        // ranks 3, 4 and 7 against quality 4 give 2.
        foreach (var card in cards)
        {
            int quali = card.Value.game_card_.card_official_rank_;
            int limitQuali = data.card_quality_;
            if (quali >= limitQuali)
            {
                counts++;
            }
        }
        aitemdata = GetActiveItemData(counts, data.card_quality_num_);
        // data.card_quality_ must be a key of m_qualityNameDic, or this lookup throws.
        aitemdata.m_des = string.Format("拥有{0}个{1}或以上品质的武将", aitemdata.m_limitValue ,m_qualityNameDic[data.card_quality_]);
        string qualidesc = game_client_.getQuestDesc(data.card_quality_);
        if (aitemdata.m_finish)
        {
            aitemdata.m_des = SetActiveDesColor(aitemdata.m_des);
            ++count;
        }
        datas.Add(aitemdata);
        states.Add(aitemdata.m_finish);

        //历史记录
        aitemdata = GetActiveItemData(game_client_.getFieldHistoryScore(), data.scene_star_all_num_);
        aitemdata.m_des = string.Format("历史关卡星数达到{0}颗", aitemdata.m_limitValue);
        if (aitemdata.m_finish)
        {
            aitemdata.m_des = SetActiveDesColor(aitemdata.m_des);
            ++count;
        }
        datas.Add(aitemdata);
        states.Add(aitemdata.m_finish);


        //当前武将数量
        aitemdata = GetActiveItemData(game_client_.card_bag_.GetActivedCards().Count, data.card_num_);
        aitemdata.m_des = string.Format("获得武将总数达到{0}个", aitemdata.m_limitValue);
        if (aitemdata.m_finish)
        {
            aitemdata.m_des = SetActiveDesColor(aitemdata.m_des);
            ++count;
        }
        datas.Add(aitemdata);
        states.Add(aitemdata.m_finish);

        FightFieldChapterDataMap chapter = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
        FightFieldDataMap mp = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>();

        if (chapter == null || mp == null)
        {
            return datas;
        }
        //最后关卡
        aitemdata = new ActiveItemData();
        // The target is the id of the chapter that contains scene the_sence_, not the scene id
        // itself.
        aitemdata.m_limitValue = mp.getChapterIdById(data.the_sence_);

        // The current value is the id of the chapter at index trank_scene_id_ - 1. A negative
        // trank_scene_id_, or an index with no chapter, leaves it at -1.
        if (game_client_.player_.trank_scene_id_ >= 0)
        {
            // -1 = -1+1 ,等于-1不需要转换
            var fieldChapterData = chapter.getChapterByIndex(game_client_.player_.trank_scene_id_ - 1);
            if (fieldChapterData != null)
            {
                aitemdata.m_curValue = fieldChapterData.id;
            }
        }
        else
        {
            aitemdata.m_curValue = -1;
        }

        // Any negative current value counts as met. Otherwise the current chapter must be strictly
        // past the target: 6 against a target of 5 is met, but 5 is not.
        aitemdata.m_finish = aitemdata.m_curValue < 0 || aitemdata.m_curValue > aitemdata.m_limitValue;
        aitemdata.m_des = string.Format("完成{0}", chapter.getChapterById(aitemdata.m_limitValue).name);
        if (aitemdata.m_finish)
        {
            aitemdata.m_des = SetActiveDesColor(aitemdata.m_des);
            ++count;
        }
        active = count >= 5;
        datas.Add(aitemdata);
        states.Add(aitemdata.m_finish);

        return datas;
    }

    /// <summary>
    /// Wraps the text of a met requirement in the green colour tag; null is returned unchanged.
    /// </summary>
    private static string SetActiveDesColor(string des)
    {
        if (des == null)
            return null;
        return string.Format("[5aff7d]{0}[-]", des);
    }

    /// <summary>
    /// A requirement is met when cur is at least limit; for example, level 30 against 25 is met and
    /// 24 is not.
    /// </summary>
    private static ActiveItemData GetActiveItemData(int cur, int limit)
    {
        ActiveItemData aitemdata = new ActiveItemData();
        aitemdata.m_curValue = cur;
        aitemdata.m_limitValue = limit;
        aitemdata.m_finish = aitemdata.m_curValue >= aitemdata.m_limitValue;

        return aitemdata;
    }

    /// <summary>
    /// This wrapper and the one below build fresh data from the current client state on every call.
    /// </summary>
    public static CommonalityData GetSoulDataByType(EWarSoulAttriType type ,int id ,bool isLast = false)
    {
        CommonalityData data = new CommonalityData(type, id, isLast);
        return data;
    }

    public static ResonanceData GetResonanceDataByType(EWarSoulAttriType type ,bool isNextLev = false)
    {
        ResonanceData data = new ResonanceData(type, isNextLev);
        return data;
    }

    /// <summary>
    /// Only strengthen and awaken are checked for the red dot, so up-star progress never lights it.
    /// </summary>
    static private List<EWarSoulAttriType> m_needList = new List<EWarSoulAttriType>
    {
        EWarSoulAttriType.STRENGTHEN,
        EWarSoulAttriType.AWAKEN
    };
    /// <summary>
    /// Both dictionaries are replaced on every call. An unowned soul goes into actives with whether
    /// its checklist is complete. An owned soul goes into souls with whether any tracked operation
    /// is unlocked and affordable. isRed is true if any entry is. When the war soul system is
    /// closed, all three come back empty or false. A soul id listed twice in the activation table
    /// makes Add throw.
    /// </summary>
    public static void GetRedPointState(ref Dictionary<int, bool> souls, ref Dictionary<int, bool> actives, ref bool isRed)
    {
        List<GameClient.SWarSoulActive> list;
        game_client_.getWarSoulActiveAll(out list); 
        souls = new Dictionary<int, bool>();
        actives =new Dictionary<int, bool>();
        isRed = false;

        if (!PubMethod.CheckSysOpen(ELimitSystemType.WAR_SOUL, true))
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            // With no war soul bag, nothing is recorded for any soul.
            if (game_client_.war_soul_bag_ != null)
            {
                var temp = game_client_.war_soul_bag_.all_war_soul_;
                if (!temp.ContainsKey(list[i].id_))
                {
                    bool red = false;
                    bool active = false;
                    GetActiveDataBySoulId(list[i].id_, out active);
                    if (active)
                    {
                        isRed = true;
                        red = true;
                    }
                    actives.Add(list[i].id_, red);
                }
                else
                {
                    bool red = false;
                    for (int index = 0; index < m_needList.Count; ++index)
                    {
                        CommonalityData data = new CommonalityData(m_needList[index] , list[i].id_);
                        bool up = false;
                        data.GetCurTypeData(ref up);
                        if (up)
                        {
                            // The first pair covers normal rows. The second covers breakthrough
                            // rows, which set only the MoreMaker flags.
                            if ((data.m_upLevCoinMaker && data.m_upLevStonMaker) || (data.m_upLevStonMoreMaker && data.m_upLevCoinMoreMaker))
                            {
                                red = true;
                                isRed = true;
                            }
                        }
                    }
                    souls.Add(list[i].id_, red);
                }
            }
        }
    }
}
