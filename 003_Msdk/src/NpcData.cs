/*
 * Looks up lobby NPCs by object name, returning either a bracketed info caption for the NPC's
 * label or a shop type for the two merchant NPCs. The type table is built in the static
 * constructor, while the caption table is built on the first GetInfo call. Unknown names give an
 * empty string or ENpcType.Null.
 */
using System.Collections.Generic;

static public class NpcData
{
    public enum ENpcType
    {
        MysticShop,
        MoneyShop,
        /// <summary>
        /// Returned for any name not in the type table; no name maps to it.
        /// </summary>
        Null,
    }

    static private Dictionary<string, string> m_namesToInfo;
    static private Dictionary<string, ENpcType> m_nameToType;

    static NpcData()
    {
        // The static constructor runs once before first use, so this table exists before
        // GetNpcType or GetNpcNameByType reads it.
        if (m_nameToType == null)
        {
            m_nameToType = new Dictionary<string, ENpcType>();
            m_nameToType.Add("Npc_ShenMiShangRen", ENpcType.MysticShop);
            m_nameToType.Add("Npc_YunYouShangRen", ENpcType.MoneyShop);
        }
    }

    static public string GetInfo(string name)
    {
        if (m_namesToInfo == null)
        {
            m_namesToInfo = new Dictionary<string, string>();
            m_namesToInfo.Add("Npc_ZhaoYun", "<副本>");
            m_namesToInfo.Add("Npc_XiaHouDun", "<过关斩将>");
            m_namesToInfo.Add("Npc_LvBu", "<竞技场>");
            m_namesToInfo.Add("RankList", "<排行榜>");
            m_namesToInfo.Add("Npc_ZhuGeLiang", "<拜将>");
            m_namesToInfo.Add("Npc_GuanYu", "<登陆三日领取>");
            m_namesToInfo.Add("XiaoQiao", "<登陆七日领取>");
            m_namesToInfo.Add("Npc_ZaHuo", "<杂货店>");
            m_namesToInfo.Add("Mail", "<邮箱>");
            m_namesToInfo.Add("Npc_HuLaoZhengBa", "<实时竞技>");
            m_namesToInfo.Add("Npc_Pvp", "<地下矿洞>");
            m_namesToInfo.Add("Npc_DaQiao", "<军团接引人>");
            m_namesToInfo.Add("Npc_ShenMiShangRen", "<神秘商人>");
            m_namesToInfo.Add("Npc_YunYouShangRen", "<云游商人>");
            m_namesToInfo.Add("Npc_Guard", "<地下城>");
            m_namesToInfo.Add("Npc_ZhenJi", "<试炼谷>");
            m_namesToInfo.Add("Npc_RanSe", "<染色坊>");
            m_namesToInfo.Add("Npc_Home_Robber", "<军团强盗>");
            m_namesToInfo.Add("Npc_Home_Robber1", "<精英强盗>");
            m_namesToInfo.Add("Npc_CaoCao", "<古迹探索>");
            m_namesToInfo.Add("Npc_SunXiaoHu", "<武将传>");
            m_namesToInfo.Add("Npc_SunCe", "<Hodor>");
            m_namesToInfo.Add("Npc_Guard2", "<三国争霸>");
        }

        // The lookup is exact and case-sensitive on the object name, such as Npc_LvBu.
        if (m_namesToInfo.ContainsKey(name))
        {
            return m_namesToInfo[name];
        }

        return string.Empty;
    }

    static public ENpcType GetNpcType(string name)
    {
        if (m_nameToType.ContainsKey(name))
        {
            return m_nameToType[name];
        }

        return ENpcType.Null;
    }

    static public string GetNpcNameByType(ENpcType type)
    {
        string npcName = string.Empty;
        // Reverse lookup by linear scan that returns the first matching key, or empty for
        // ENpcType.Null. For example, MoneyShop gives Npc_YunYouShangRen.
        foreach (var itor in m_nameToType)
        {
            if (itor.Value == type)
            {
                npcName = itor.Key;
                break;
            }
        }

        return npcName;
    }
}
