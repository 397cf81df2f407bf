/*
 * Plain data holders that carry display values for the card information screen: mostly
 * ready-to-show strings plus a few atlases, flags and counts, with no behavior beyond
 * constructors. They nest into each other: CardEquipmentData sits in the left panel's dictionary
 * and in EquipmentPetData, CardPropInfoData fills CardPropPanelData's list, and CardSkillData
 * fills CardSkillPanelData's list. CardInfoSysMainUI receives several of them, such as a
 * CardInfoHeroData list in its constructor, and passes them on to its sub-panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardEquipmentData
{
    public string m_qualityBox;
    public string m_plus;
    public string m_equipInfo;
    public string m_itemIcon;
    public UIAtlas m_itemIconAtlas;
    public string m_itemLeftIcon;
    public bool m_greyAtlas;
    public bool m_showBox;
    public bool m_equiped;
    public int m_level;

    /// <summary>
    /// Both other constructors chain to this one, so every instance starts with m_level at 0. The
    /// strings and the atlas stay null until they are set.
    /// </summary>
    public CardEquipmentData()
    {
        m_level = 0;
    }

    //--------------------------------------------
    public CardEquipmentData(string plus, string equipInfo, bool greyAtlas = true, bool showBox = false, bool equiped = false)
        :this()
    {
        // m_qualityBox, m_itemIcon, m_itemIconAtlas and m_itemLeftIcon are left null here. With
        // the defaults, new CardEquipmentData("+3", info) sets m_greyAtlas to true and m_showBox
        // and m_equiped to false.
        m_plus = plus;
        m_equipInfo = equipInfo;
        m_greyAtlas = greyAtlas;
        m_showBox = showBox;
        m_equiped = equiped;
    }

    public CardEquipmentData(CardEquipmentData data)
        :this()
    {
        // Copies field by field, and the atlas is a reference, so both objects share it.
        // m_itemLeftIcon is not copied, and m_level keeps the 0 set by the chained constructor. A
        // null data throws NullReferenceException.
        m_qualityBox = data.m_qualityBox;
        m_plus = data.m_plus;
        m_equipInfo = data.m_equipInfo;
        m_itemIcon = data.m_itemIcon;
        m_itemIconAtlas = data.m_itemIconAtlas;
        m_greyAtlas = data.m_greyAtlas;
        m_showBox = data.m_showBox;
        m_equiped = data.m_equiped;
    }
}

//------------------------------------------------------------------
public class CardInfoLeftPanelData
{
    public bool m_leaderCard;
    public bool m_canRankUp;
    public string m_cardName;
    public string m_rankName; // 职业
    public string m_debrisLabel; // 碎片数字符串
    public string m_saleIcon;  //已激活头像路径
    public float m_rankUpCircle;
    public float m_debrisSliderValue;
    public bool m_isMaxStar;
    public int m_starCount;
    public string m_starIcon;
    public int Aptitudes;

    /// <summary>
    /// Nothing in this class creates the dictionary, so it stays null until assigned.
    /// </summary>
    public Dictionary<int, CardEquipmentData> m_cardEquipmentDic;

}

//-------------------------------------------------------
public class CardPropInfoData
{
    public string m_propIcon;
    public string m_propName; // 属性名
    public string m_propBaseValue;
    public string m_propAddValue;
}
//-------------------------------------------------------
public class CardPropPanelData
{
    public bool m_leaderCard;
    public string m_forceType;
    public string m_attackType;
    public string m_expLabel;
    public string m_fightNum;
    public string m_fightNumLabel;
    public string m_description; // 人物描述
    public string m_commanderGrowth; // 统帅成长
    public string m_forceGrowth;// 武力成长
    public string m_intelligenceGrowth;// 智力成长

    public int m_aptitudes;// 天赋
    public float m_sliderValue;
    /// <summary>
    /// Created with the object, unlike m_propInfoList, which stays null until assigned.
    /// </summary>
    public NormalCardHeadData m_cardData = new NormalCardHeadData();
    public List<CardPropInfoData> m_propInfoList;
}

//-------------------------------------------------------
public class CardEquipmentItemData
{
    public int equipmentMaxNum;//已装备的数量、能装备的数量
    public GameClient.EquipmentState m_equipmentState;
    public GameClient.ItemData m_itemData;
}

//----------------------------------------------------------------
public class EquipmentPetData
{
    public GameClient.EquipmentState state;
    public int pid;
    public CardEquipmentData petData;
    public string unEquipedReason;
    public EquipmentPetData()
    {
        // petData is created here, so a new instance never starts with it null, and its m_level
        // starts at 0.
        petData = new CardEquipmentData();
    }
}

//---------------------------------------------------------
public class CardPropGroups
{
    public float m_basePropValue;
    public float m_appendPropValue;
}

//-----------------------------------------------------------
public class CardSkillPanelData
{
    public bool m_openSkill;
    public bool m_maxLevel;
    public string m_skillDesc;
    public string m_skillCostValue;
    public string m_skillCoolValue;
    public string m_closeSkillInfo;
    public string m_skillName;
    public string m_skillIcon;
    public string m_skillType;
    public string m_skillLevelUpBtnBg;
    public string m_costValue;
    public string m_soulValue;
    public long m_coinHaveCount;
    public int m_coinNeedCount;
    public long m_soulHaveCount;
    public int m_soulNeedCount;
    public string m_totalSoulValue; // 所拥有的所有英雄的灵魂值
    public string m_skillPointValue;//技能点数
    public int m_skillLevel; // 技能等级
    public int m_addSkillLevel; // 以开启未学习技能等级

    /// <summary>
    /// Null until assigned, since no constructor creates it.
    /// </summary>
    public List<CardSkillData> m_skillDataList;
}

//---------------------------------------------------
public class CardSkillData
{
    public int m_skillID;//技能ID
    public UIAtlas m_backgroundAtlas;
    public string m_skillIcon;
    public bool m_skillIconGray;
    public string m_skillLevel;
    public bool m_isClose;
}


//-----------------------------------------------------
public class CardInfoHeroData
{
    public int m_cardID;  //cardID
    public string m_qualityBox;
    public string m_arrow;
    public string m_icon;
    public string m_level;
    public int m_starLevel;
    public byte m_attackType;
}
