/*
 * Holds the pet system's shared constants: NGUI color tags, format strings whose {0}-style
 * placeholders are filled by string.Format, sprite names keyed by sex and element, and texts keyed
 * by child system type. PetSysPara is the parameter object used to switch to the pet subsystem,
 * and its constructors chain down to the three-argument form.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using ProtoBuf;


public class PetPredefine
{
    #region 颜色
    /// <summary>
    /// Each tag opens a hex color and colorEnd closes the most recent one, so colored text is built
    /// as colorRed + text + colorEnd.
    /// </summary>
    public static readonly string colorRed = "[ff3a68]";
    public static readonly string colorGreen = "[5aff7d]";
    public static readonly string colorYellow = "[ffe957]";
    public static readonly string colorGray = "[b2b2b2]";
    public static readonly string colorDesc = "[85d8ff]";
    public static readonly string colorEnd = "[-]";
    #endregion

    #region 数字拼接
    public static readonly string fragmentCount = "数量：{0}{1}/{2}";
    #endregion

    #region 性别图标
    public static readonly Dictionary<byte, string> petSexSpriteDict = new Dictionary<byte, string>()
	{
		{(byte)Sex.SEX_MALE	,"career5"},
		{(byte)Sex.SEX_FEMALE	,"career4"},
	};
    #endregion

    #region 属性图标
    public static readonly Dictionary<int, string> petElementSpriteDict = new Dictionary<int, string>()
	{
		{1,"career6"},//火
		{2,"career8"},//风
		{3,"career7"},//冰
	};
    #endregion

    #region 拼接类型
    public static readonly string levelPer = "级";
    public static readonly string awakenRankTail = "阶";
    #endregion

    #region 拼接数值信息（不要修改{}）
    /// <summary>
    /// PetInfoForStrengthenUI fills levelStr with the current and needed experience and shows
    /// levelMaxStr instead at max level; the placeholders must stay in place.
    /// </summary>
    public static readonly string levelStr = "获得经验：{0}/{1}";
    public static readonly string levelMaxStr = "已达到最高等级";

    public static readonly string upItemCount = "{0}{1}/{2}";

    /// <summary>
    /// The keys are PetChildSysType values cast to byte and widened to int, so a lookup needs the
    /// same numeric value. Only StarUp and Awakening have entries, and the indexer throws for any
    /// other key. Each tip wraps its {0} in color tags.
    /// </summary>
    public static readonly Dictionary<int, string> commonUpTips = new Dictionary<int, string>()
	{
		{(byte)PetChildSysType.InfoStarUp,colorYellow + "升星要求：" + colorDesc + "主公等级达到{0}"},
		{(byte)PetChildSysType.InfoAwakening,colorDesc + "觉醒到达" + colorYellow + "{0}阶" + colorDesc + "可以改变外形"},
	};

    public static readonly Dictionary<int, string> commonUpBtnName = new Dictionary<int, string>()
	{
		{(byte)PetChildSysType.InfoStarUp,"升星"},
		{(byte)PetChildSysType.InfoAwakening,"觉醒"},
	};
    #endregion

    public static readonly int defaultPetSid = 2001;

    public static readonly string petEquipInfo = "[2dff46]点击选择";
    public static readonly string petEquipLimit = "{0}级解锁";
    public static readonly string petEquipPlusSpriteName = "buttonadd1";

    public static readonly string decompositionLine1 = "确认将  {0}  分解吗？";
    public static readonly string decompositionLine2head = "（分解后可获得兽魂";
    public static readonly string decompositionLine2tail = "{0}个）";

    public static readonly string cannotDecompositionTips = "该战宠正处于护佑状态，请在解除护佑后再进行分解";

    public static readonly string nameInNull = "名字不能为空";
    public static readonly string nameTooLong = "名字长度超过上限";
    public static readonly string nameIllegal = "包含非法字符,请重新输入";

    public static readonly string curFragmentNum = "当前碎片数：{0}";
    public static readonly string fragmentSynthesisNum = "{0}/{1}";

    public static readonly string lackRes = "材料不足";
    public static readonly string lackExpItem = "战宠口粮不足";
}

public class PetSysPara : ChangeSysPara
{
    public int m_petId;

    /// <summary>
    /// Passes ESUB_ROLE_PET as the subsystem and the child system type as an int to ChangeSysPara,
    /// and keeps petId in m_petId.
    /// </summary>
    public PetSysPara(bool bForward, PetChildSysType childSysType, int petId)
        : base(bForward, ESubSys.ESUB_ROLE_PET, (int)childSysType)
    {
        m_petId = petId;
    }
    /// <summary>
    /// Uses pet id 0 when no pet is given.
    /// </summary>
    public PetSysPara(bool bForward, PetChildSysType childSysType)
        : this(bForward, childSysType, 0)
    {
    }
    /// <summary>
    /// The parameterless form means forward to BagList with pet id 0.
    /// </summary>
    public PetSysPara()
        : this(true, PetChildSysType.BagList)
    {
    }
}
