/*
 * Holds the data records for formation list and slot items, plus helpers that fill them.
 * GetHeroInSlotDataList walks the configured slot table and builds one FormationHeroInSlotData for
 * each slot that the logic's dictionary contains. It fills card data, speed and selection flags,
 * and adds each card's getUnitZhanLi value to fightNum. It then sorts the list by descending
 * speed, with ties broken by ascending slotId, and labels each entry that has a card with its
 * attack order. Entries without a card get speed -1 and no order label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;


/// <summary>
/// 阵上数据
/// </summary>
public class FormationHeroInListData : FormationHeroInfoData
{
    public FormationHero hero;
    public EFormationOprType selectModel;//当前选取模式
    public bool leaderCanOut;//当前主角在没有选择的情况下'是否允许'上阵(某些限制的情况下)
    public bool selectLock;//是否允许点击
    public bool enough;
}

public class FormationHeroInSlotData : FormationHeroInfoData
{
    public FormationSlot slot;//槽子
    public EFormationOprType selectModel;//当前选取模式
    public bool selectEmptySlot;//当前是否选择的是空槽子
    public bool leaderCanOut;//当前该槽子的英雄在没有切换目标的情况下'是否允许'下阵(某些限制的情况下)
    public bool heroOn;//是否阵上英雄
    /// <summary>
    /// When true, SlotUI hides both Add and Active.
    /// </summary>
    public bool enough;//人满了
    /// <summary>
    /// Plays the unlock animation instead of showing openDesc.
    /// </summary>
    public bool showOpenAnim = false;
    /// <summary>
    /// Shown on a closed slot when no open animation is requested.
    /// </summary>
    public string openDesc = string.Empty;
}

/// <summary>
/// 阵上和阵下数据结构
/// </summary>
public class FormationHeroInfoData
{
    /// <summary>
    /// Remains null for entries without a card, because only speeds other than -1 are labelled.
    /// </summary>
    public string index; //"出手顺序:"+1
    public float healthPercent;//血量百分比
    public double speed;
    public NormalCardHeadData m_cardData = new NormalCardHeadData();
    public int cardLevel;
    public string attriStr = string.Empty;
}


/// <summary>
/// ui共用方法（备用，添加）
/// </summary>
public static class FormationUiDataHelper
{


    /// <summary>
    /// 上阵布阵项（上）
    /// </summary>
    /// <param name="formationLogic"></param>
    /// <returns></returns>
    public static List<FormationHeroInfoData> GetHeroInSlotDataList(FormationLogic formationLogic,out int fightNum)
    {
        List<FormationHeroInfoData> dataList = new List<FormationHeroInfoData>();
        fightNum = 0;
        if (formationLogic == null)
        {
            return dataList;
        }
        Dictionary<byte, FormationSlot> slotDict = formationLogic.GetSlotDict();
        if (slotDict == null)
        {
            return dataList;
        }
        foreach (KeyValuePair<int, FormationIndex> kvp in FormationSysBase.m_formationSlotDict)
        {
            byte slotId = (byte)kvp.Key;
            // The position is taken through a byte cast. List.Insert throws if it exceeds the
            // list's current count, so positions must be reachable in iteration order.
            int pos = (byte)kvp.Value;
            if (slotDict.ContainsKey(slotId))
            {
                FormationHeroInSlotData data = new FormationHeroInSlotData();
                GameCard card = GameClient.game_client_.card_bag_.getGameCard(slotDict[slotId].cardId);
                FormationUiDataHelper.GetFormationHeroInfoData(card, data);

                data.selectModel = formationLogic.GetStartOpr().type;
                data.leaderCanOut = formationLogic.GetLeaderCanOutValue(slotId);
                if (formationLogic.GetStartOpr().type == EFormationOprType.Slot)
                {
                    // Unboxes para to byte; that key must exist in slotDict or the indexer throws.
                    data.selectEmptySlot = slotDict[(byte)formationLogic.GetStartOpr().para].isEmpty;
                }

                data.heroOn = slotId == formationLogic.GetHeroOnSlotId();

                data.slot = slotDict[slotId];

                if (card != null)
                {
                    data.attriStr = ((ECardArrtibuteType)card.card_data_.attribute_id_).ToString();
                    // Scratch buffers filled by getUnitProps; speed is then read from the final
                    // values by name.
                    double[] baseProps = new double[100];
                    double[] finalProps = new double[100];
                    GameClient.game_client_.getUnitProps(card.game_card_.card_sid_
                        , baseProps
                        , finalProps);
                    double speed = GameClient.game_client_.getUnitProp(finalProps, "speed_");
                    data.speed = speed;
                }
                else
                {
                    // The marker -1 sorts empty slots after any card whose speed is above -1, and
                    // it suppresses the order label.
                    data.speed = -1;
                }


                data.enough = formationLogic.SelectedEnough();
                if (!data.slot.isOpen)
                {
                    FormationSlotOpenData table = TGLocalDataManager.getInstance().GetDataMap<FormationSlotOpenMap>().GetDataBySlotId(slotId);
                    if (table != null)
                    {
                        data.openDesc = table.description;
                    }
                }
                // Insertion order does not decide the final order. The comparer below breaks every
                // speed tie by slotId, and slot ids are unique dictionary keys.
                dataList.Insert(pos, data);
                fightNum += GameClient.game_client_.getUnitZhanLi(slotDict[slotId].cardId);
            }
          
        }

        //按照速度从大到小排序
        dataList.Sort((FormationHeroInfoData a, FormationHeroInfoData b) =>
        {
            if (a.speed.CompareTo(b.speed) == 0)
            {
                FormationHeroInSlotData aHero = (FormationHeroInSlotData)a;
                FormationHeroInSlotData bHero = (FormationHeroInSlotData)b;
                if (aHero.slot == null || bHero.slot == null)
                {
                    return 0;
                }
                return aHero.slot.slotId.CompareTo(bHero.slot.slotId);
            }
            // Negated for descending order. Example: speeds 120, 95 and -1 end in that order and
            // get labels 1 and 2, while the -1 entry gets none.
            return -(a.speed.CompareTo(b.speed));
        });
        //设置下标
        for (int i=0;i<dataList.Count;i++)
        {
            if (dataList[i].speed != -1)
            {
                dataList[i].index = "出手顺序:" + (i+1);
            }
        }
        return dataList;
    }
    /// <summary>
    /// For a null card, m_cardData keeps its default instance and cardLevel becomes -1.
    /// </summary>
    public static void GetFormationHeroInfoData(GameCard card,FormationHeroInfoData data)
    {
        if (card != null)
        {
            data.m_cardData = PubMethod.GetNormalCardHeadData(card.card_data_,
                (int)card.game_card_.card_star_level_, card.game_card_.card_official_rank_,
                (int)card.game_card_.card_level_, false);
                data.cardLevel= card.game_card_.card_level_;
                data.attriStr = ((ECardArrtibuteType)card.card_data_.attribute_id_).ToString();
        }
        else
        {
            data.cardLevel = -1;
        }
    }

   /// <summary>
   /// Orders the same way as the inline comparer: descending speed, then ascending slotId. The
   /// casts throw if either item is not slot data.
   /// </summary>
   static int SortBySpeed(FormationHeroInfoData a, FormationHeroInfoData b)
    {
        if (a.speed.CompareTo(b.speed) == 0)
        {
            FormationHeroInSlotData aHero = (FormationHeroInSlotData)a;
            FormationHeroInSlotData bHero = (FormationHeroInSlotData)b;
            if (aHero.slot == null || bHero.slot == null)
            {
                return 0;
            }
            return aHero.slot.slotId.CompareTo(bHero.slot.slotId);
        }
        return -(a.speed.CompareTo(b.speed));
    }
}
