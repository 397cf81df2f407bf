/*
 * Caches the general configuration tables: level stats by stage and level, stage rewards, and team
 * layouts. They are copied from GameClient once, when the lazy singleton is first requested. The
 * ID lookups scan these lists linearly, keep the last match, and return a new empty object rather
 * than null when nothing matches. GetNextInfoById compares two consecutive level rows and lists
 * each stat that rises, with its localized name and icon. The team helpers step through teams by
 * id, find the largest group, and add up the speed bonus for teams whose generals are fully
 * starred.
 */
using System;
using System.Collections.Generic;

public class GeneralInitData
{
    /// <summary>
    /// Created by the first GetInstance call; the tables are not read again after that.
    /// </summary>
    private static GeneralInitData instance;

    private List<GeneralLoyalData> LoyalList;
    private List<GeneralLevelData> LevelList;
    private List<GeneralTeamData> TeamList;

    /// <summary>
    /// Both maps are fetched when the instance is constructed; either may be null, and
    /// GetNextInfoByArrt checks for that.
    /// </summary>
    private LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
    private TGPropIconDataMap propIconDataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
    public GeneralInitData()
    {
        LoyalList = new List<GeneralLoyalData>();
        LevelList = new List<GeneralLevelData>();
        TeamList = new List<GeneralTeamData>();

        // Table ids are 1-based, so index i requests id i + 1; a missing row is skipped, which
        // moves later rows down one position in LevelList.
        for (int i = 0; i < GameClient.getLoyalLevelDataCount(); i++)
        {
            // Fields are copied one by one into a new object instead of keeping the returned one.
            GeneralLevelData data = new GeneralLevelData();
            GeneralLevelData info = GameClient.getLoyalLevelData(i + 1);
            if (info == null)
            {
                continue;
            }
            data.id = info.id;
            data.stage = info.stage;
            data.level = info.level;
            data.loyalty = info.loyalty;
            data.speed = info.speed;
            data.allspeed = info.allspeed;
            data.hp = info.hp;
            data.phyAttack = info.phyAttack;
            data.magAttack = info.magAttack;
            data.phyDefence = info.phyDefence;
            data.magDefence = info.magDefence;
            data.crit = info.crit;
            data.hit = info.hit;
            data.dodge = info.dodge;
            
            LevelList.Add(data);
        }

        for (int i = 0; i < GameClient.getLoyalDataCount(); i++)
        {
            GeneralLoyalData data = new GeneralLoyalData();
            GameClient.CLoyalField info = GameClient.getLoyalData(i + 1);
            if(info == null)
            {
                continue;
            }

            data.male = info.male;
            data.famale = info.famale;
            // The stage number becomes the id that GetLoyalDataByID matches on.
            data.id = info.m_nStage;
            data.items = new List<GameClient.PlayerReward>();
            for (int j = 0; j < info.items.Count; ++j)
            {
                // Reward entries with a negative type are dropped, and the type is narrowed to a
                // byte.
                if (info.items[j].m_nType >= 0)
                {
                    GameClient.PlayerReward item = new GameClient.PlayerReward();
                    item.reward_type_ = (byte)info.items[j].m_nType;
                    item.reward_id_ = info.items[j].m_nItem;
                    item.reward_count_ = info.items[j].m_nNo;
                    data.items.Add(item);
                }
            }
            LoyalList.Add(data);
        }

        for (int i = 0; i < GameClient.getLoyalTeamDataCount(); i++)
        {
            GeneralTeamData data = new GeneralTeamData();
            GeneralTeamData info = GameClient.getLoyalTeamData(i + 1);
            if (info == null)
            {
                continue;
            }
            data.groupId = info.groupId;
            data.teamId = info.teamId;
            data.teamName = info.teamName;
            data.genrralId1 = info.genrralId1;
            data.genrralId2 = info.genrralId2;
            data.genrralId3 = info.genrralId3;
            data.foodId1 = info.foodId1;
            data.foodId2 = info.foodId2;
            data.foodId3 = info.foodId3;
            data.foodIcon1 = info.foodIcon1;
            data.foodIcon2 = info.foodIcon2;
            data.foodIcon3 = info.foodIcon3;

            TeamList.Add(data);
        }
    }

    /// <summary>
    /// Lazy singleton; the first call reads all three tables.
    /// </summary>
    public static GeneralInitData GetInstance()
    {
        if (instance == null)
        {
            instance = new GeneralInitData();
        }
        return instance;
    }

    /// <summary>
    /// Linear scan that keeps the last match; with no match it returns a new object with id 0 and
    /// null items, and never returns null.
    /// </summary>
    public GeneralLoyalData GetLoyalDataByID(int id)
    {
        GeneralLoyalData tempData = new GeneralLoyalData();
        for (int i = 0; i < LoyalList.Count; i++)
        {
            if (id == LoyalList[i].id)
            {
                tempData = LoyalList[i];
            }
        }
        return tempData;
    }

    /// <summary>
    /// Returns the row for that stage and level (the last one if repeated), or a new all-zero row
    /// when none matches.
    /// </summary>
    public GeneralLevelData GetLevelDataByStageAndLevel(int stage, int level)
    {
        GeneralLevelData tempData = new GeneralLevelData();
        for (int i = 0; i < LevelList.Count; i++)
        {
            if (stage == LevelList[i].stage && level == LevelList[i].level)
            {
                tempData = LevelList[i];
            }
        }
        return tempData;
    }

    /// <summary>
    ///  神位升级
    /// </summary>
    /// <param name="id">阶数.</param>
    public List<GeneralNextInfo> GetNextInfoById(int id)
    {
        List<GeneralNextInfo> tempList = new List<GeneralNextInfo>();

        // id must be at least 1
        // and less than LevelList.Count.
        if (id < 1 || id >= LevelList.Count)
        {
            // Out-of-range ids return null, while an in-range id with no rising stat returns an
            // empty list.
            return null;
        }

        GeneralNextInfo info;
        // Row id-1 is taken as the current level and row id as the next, by list position rather
        // than table id; e.g. id 3 compares LevelList[2] with LevelList[3]. Each string key serves
        // both the translation lookup and the icon lookup.
        info = GetNextInfoByArrt(LevelList[id - 1].hp, LevelList[id].hp, "hp_max_");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].phyAttack, LevelList[id].phyAttack, "attack_[1]");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].magAttack, LevelList[id].magAttack, "attack_[2]");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].phyDefence, LevelList[id].phyDefence, "defence_[1]");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].magDefence, LevelList[id].magDefence, "defence_[2]");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].crit, LevelList[id].crit, "critical_");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].hit, LevelList[id].hit, "hit_");
        if (info != null)
        {
            tempList.Add(info);
        }
        info = GetNextInfoByArrt(LevelList[id - 1].dodge, LevelList[id].dodge, "anti_critical_");
        if (info != null)
        {
            tempList.Add(info);
        }
        return tempList;
    }

    /// <summary>
    ///  通过属性获取下一个武将信息
    /// </summary>
    /// <param name="nowValue">现在的值</param>
    /// <param name="nextVelue">下一级的值</param>
    /// <param name="arrt">属性</param>
    private GeneralNextInfo GetNextInfoByArrt(int nowValue, int nextVelue, string arrt)
    {
        // Only an increase makes an entry: hp going from 100 to 150 gives num 50, while an equal
        // or lower value returns null and the caller skips it.
        if (nowValue < nextVelue)
        {
            GeneralNextInfo info = new GeneralNextInfo();
            if (languageMap != null)
            {
                info.infoName = languageMap.Translate(arrt, true);
            }
            if (propIconDataMap != null)
            {
                TGPropIconData propIconData = propIconDataMap.GetPropIconData(arrt);
                // A key with no icon entry gets an empty icon name.
                info.icon = propIconData == null ? string.Empty : propIconData.m_icon;
            }
            info.num = nextVelue - nowValue;
            return info;
        }
        return null;
    }

    /// <summary>
    /// Finds the highest level inside a stage and reports that row's loyalty; an unknown stage
    /// gives 0 for both. Because the comparison is strict, the first of several rows with the same
    /// level is kept.
    /// </summary>
    public int GetMaxLvByStage(int stage, out int loyalty)
    {
        int maxLevel = 0;
        int loyal = 0;
        for (int i = 0; i < LevelList.Count; i++)
        {
            if (LevelList[i].stage == stage)
            {
                if (maxLevel < LevelList[i].level)
                {
                    maxLevel = LevelList[i].level;
                    loyal = LevelList[i].loyalty;
                }
            }
        }
        loyalty = loyal;
        return maxLevel;
    }

    /// <summary>
    /// Treats the last row of LevelList as the overall maximum, so it relies on the top stage and
    /// level being the last row and needs at least one row. The out parameters are stage first,
    /// then loyalty.
    /// </summary>
    public int GetMaxInfo(out int stage, out int loyalty)
    {
        loyalty = LevelList[LevelList.Count - 1].loyalty;
        stage = LevelList[LevelList.Count - 1].stage;
        return LevelList[LevelList.Count - 1].level;
    }

    /// <summary>
    /// Reads the count from GameClient rather than from TeamList.
    /// </summary>
    public int GetTeamCount()
    {
        return GameClient.getLoyalTeamDataCount();
    }

    /// <summary>
    /// Returns the last team with that id, or a new empty team when none matches.
    /// </summary>
    public GeneralTeamData GetDataByTeamId(int id)
    {
        GeneralTeamData tempData = new GeneralTeamData();
        for (int i = 0; i < TeamList.Count; i++)
        {
            if (TeamList[i].teamId == id)
            {
                tempData = TeamList[i];
            }
        }
        return tempData;
    }

    /// <summary>
    /// 获取武将队伍数据
    /// </summary>
    /// <param name="id">武将ID</param>
    /// <returns></returns>
    public GeneralTeamData GetDataByGeneralId(int id)
    {
        // A general in any of the three slots counts as a match and the last matching team wins; a
        // general in no team yields an empty team whose food ids are 0.
        GeneralTeamData tempData = new GeneralTeamData();
        for (int i = 0; i < TeamList.Count; i++)
        {
            if (TeamList[i].genrralId1 == id)
            {
                tempData = TeamList[i];
            }
            if (TeamList[i].genrralId2 == id)
            {
                tempData = TeamList[i];
            }
            if (TeamList[i].genrralId3 == id)
            {
                tempData = TeamList[i];
            }
        }
        return tempData;
    }

    /// <summary>
    /// 获取大组最大数
    /// </summary>
    /// <returns></returns>
    public int GetTeamMax()
    {
        // Largest groupId, or 0 when there are no teams.
        int temp = 0;
        for (int i = 0; i < TeamList.Count; i++)
        {
            if (temp < TeamList[i].groupId)
            {
                temp = TeamList[i].groupId;
            }
        }
        return temp;
    }

    /// <summary>
    /// 武将切换
    /// </summary>
    /// <param name="teamId"></param>
    /// <param name="direction">1向下 -1向上</param>
    /// <returns></returns>
    public GeneralTeamData GetDataByTeamChange(int teamId, int direction)
    {
        // An invalid team id or direction returns null.
        if (teamId <= 0)
        {
            return null;
        }

        if (direction != 1 && direction != -1)
        {
            return null;
        }

        // Wraps around, with team ids taken as running from 1 to TeamList.Count: with 5 teams, id
        // 1 with direction -1 goes to team 5, and id 5 with +1 goes to team 1.
        if (teamId + direction < 1)
        {
            return GetDataByTeamId(TeamList.Count);
        }
        else if (teamId + direction > TeamList.Count)
        {
            return GetDataByTeamId(1);
        }
        else
        {
            return GetDataByTeamId(teamId + direction);
        }
    }


    /// <summary>
    /// Each team whose three generals are all owned with a star level above 0 adds the global
    /// GV_GenTeamAdd value once; e.g. two such teams with a value of 10 give 20.
    /// </summary>
    public int GetAllSpeed()
    {
        int tempSpeed = 0;
        for (int i = 0; i < TeamList.Count; i++)
        {
            int index = 0;
            GameCard card1 = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(TeamList[i].genrralId1);
            if (card1 != null && card1.game_card_.card_star_level_ > 0)
            {
                index++;
            }
            GameCard card2 = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(TeamList[i].genrralId2);
            if (card2 != null && card2.game_card_.card_star_level_ > 0)
            {
                index++;
            }
            GameCard card3 = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(TeamList[i].genrralId3);
            if (card3 != null && card3.game_card_.card_star_level_ > 0)
            {
                index++;
            }
            if (index >= 3)
            {
                int tempAdd = (int)ClientImport.getGlobalVar("GV_GenTeamAdd");
                tempSpeed += tempAdd;
            }
        }
        return tempSpeed;
    }

}
/// <summary>
/// One rising stat from GetNextInfoById: the amount, the icon and the localized name.
/// </summary>
public class GeneralNextInfo
{
    public int num; // 属性增加 
    public string icon;//属性icon
    public string infoName;//属性名
}

/// <summary>
/// Stage reward and model entry, with the stage number stored in id.
/// </summary>
public class GeneralLoyalData
{
    public int id;   //阶级
    public string male; //男武将模型
    public string famale;//女武将模型
    public List<GameClient.PlayerReward> items;
}
