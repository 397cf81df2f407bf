/*
 * Builds the display and permission state for guild buildings from local config tables and the
 * client's live guild data. FamilyBulidMgrData covers a main building: its constructor reads the
 * level-up row for the type, the guild level, the guild table cell and the rank-limit row. From
 * these it fills name, description, costs, welfare lines and m_canLevelUp, which starts true and
 * is then narrowed by a chain of checks. WorkShopItemData does the same for one sub-building: it
 * takes the building's own level from the active data and maps the type to a server build enum.
 * Both constructors read GameClient.game_client_ at the moment they run, and any early return
 * leaves the remaining fields at their defaults.
 */
using Family;
using Family.FamilySysChamber;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FamilyBulidMgrData
{
    /// <summary>
    /// Display strings for the UI; the cost strings stay empty until the Chamber path sets them,
    /// and m_curCoin and m_curHufu are set only when the warehouse block at the end runs.
    /// </summary>
    public string m_build = string.Empty;
    public string m_name = string.Empty;
    public string m_limit = string.Empty;
    public string m_coinCost = string.Empty;
    public string m_hufuCost = string.Empty;
    public string m_curCoin = string.Empty;
    public string m_curHufu = string.Empty;
    public string m_des = string.Empty;
    /// <summary>
    /// Fill ratios of current coin and stone against the warehouse maxima of the current
    /// guild-level cell; they stay 0 unless that block runs.
    /// </summary>
    public float m_coinHave;
    public float m_hufuHave;
    public bool m_open;
    public FamilyFuncType m_type = FamilyFuncType.Max;
    public FamilyGiftType m_giftType = FamilyGiftType.MaxType;
    public bool m_canLevelUp;
    public bool m_showBtn;
    /// <summary>
    /// Integer copies of the upgrade costs, used for the affordability checks and passed on with
    /// the upgrade request.
    /// </summary>
    public int m_costCoin;
    public int m_costStone;
    public GameClient.SFamily_Active.Family_Build_Def m_defType = GameClient.SFamily_Active.Family_Build_Def.Max;
    /// <summary>
    /// Up to four trimmed welfare description lines, kept in column order.
    /// </summary>
    public List<string> m_upLevWelfareList = new List<string>();

    /// <summary>
    /// Returns early with fields at their defaults in any of these cases: a table or family_active_
    /// is missing; no level-up row exists for type; the type is WorkShop or Welfare, after only
    /// m_build is set; or family_data_ is null, after m_des is also set. gifttype and defType are
    /// only stored.
    /// </summary>
    public FamilyBulidMgrData(FamilyFuncType type, FamilyGiftType gifttype = FamilyGiftType.MaxType, GameClient.SFamily_Active.Family_Build_Def defType = GameClient.SFamily_Active.Family_Build_Def.Max)
    {
        m_defType = defType;
        m_giftType = gifttype;
        m_type = type;
        FamilyLevelUpDataMap familyLevelUpDataMap = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>();
        FamilyBulidWelfareMap dataMap = TGLocalDataManager.getInstance().GetDataMap<FamilyBulidWelfareMap>();
        if ((familyLevelUpDataMap == null) || (GameClient.game_client_.family_active_ == null) || (dataMap == null))
        {
            return;
        }
        FamilyLevelUpData familyLevelUpData = familyLevelUpDataMap.GetFamilyLevelUpData(type);
        if (familyLevelUpData == null)
        {
            EldaRaCore.Log("levelUpData is null", 0);
            return;
        }
        this.m_build = familyLevelUpData.m_icon;
        // Entries for WorkShop and Welfare are built as WorkShopItemData lists by
        // FamilyBulidMgrSys.GetItemDates, so only the icon is filled here.
        if ((type == FamilyFuncType.WorkShop) || (type == FamilyFuncType.Welfare))
        {
            return;
        }
        int buildLevel = 0;
        this.m_des = familyLevelUpData.m_des;
        if (GameClient.game_client_.family_data_ == null)
        {
            return;
        }
        int lev_ = GameClient.game_client_.family_data_.lev_;
        // A limit of -1 means never open. Example: limit 3 at guild level 5 gives true; limit -1
        // gives false at any guild level, even though -1 <= level.
        this.m_open = (familyLevelUpData.m_limitLevel <= lev_) && (familyLevelUpData.m_limitLevel != -1);
        // The Chamber row is fetched only for its m_sysName, which names the required building in
        // the requirement texts below.
        FamilyLevelUpData chamberLevelUpData = familyLevelUpDataMap.GetFamilyLevelUpData(FamilyFuncType.Chamber);
        if (chamberLevelUpData == null)
        {
            EldaRaCore.Log("chamberLevData is null", 0);
        }
        else
        {
            string m_sysName = chamberLevelUpData.m_sysName;
            GameClient.SFamily_Active family_active_ = GameClient.game_client_.family_active_;
            if (family_active_ == null)
            {
                EldaRaCore.Log("activeData is null", 0);
            }
            else
            {
                // The cell for the current guild level gives the starting levelCap and the
                // warehouse maxima used at the end.
                GameClient.FamilyTableCell cell = GameClient.game_client_.getFamilyTableCell(lev_);
                GameClient.FamilyTableCell chamberCell = null;
                if (cell == null)
                {
                    EldaRaCore.Log("cellData is null    lev:" + GameClient.game_client_.family_data_.lev_, 0);
                }
                else
                {
                    int levelCap = cell.lev_;
                    // Costs default to "0" and 0; only the Chamber branch below replaces them from
                    // the table.
                    this.m_coinCost = "0";
                    this.m_hufuCost = "0";
                    int coinCost = 0;
                    int stoneCost = 0;
                    this.m_upLevWelfareList.Clear();
                    // The welfare row index is the guild level for Chamber and 0 for every other
                    // type.
                    int index = 0;
                    if (type == FamilyFuncType.Chamber)
                    {
                        index = GameClient.game_client_.family_data_.lev_;
                    }
                    FamilyBulidWelfareItem dataById = dataMap.GetDataById((int) type, index);
                    if (dataById != null)
                    {
                        // Each description column is trimmed and blank ones are skipped, so the
                        // list ends up with zero to four lines.
                        string item = dataById.des1.Trim();
                        if (item != string.Empty)
                        {
                            this.m_upLevWelfareList.Add(dataById.des1.Trim());
                        }
                        item = dataById.des2.Trim();
                        if (item != string.Empty)
                        {
                            this.m_upLevWelfareList.Add(item);
                        }
                        item = dataById.des3.Trim();
                        if (item != string.Empty)
                        {
                            this.m_upLevWelfareList.Add(item);
                        }
                        item = dataById.des4.Trim();
                        if (item != string.Empty)
                        {
                            this.m_upLevWelfareList.Add(item);
                        }
                    }
                    if (type == FamilyFuncType.Chamber)
                    {
                        // Above the top table level the next-level row is missing, so the current
                        // row supplies the member cap. If both rows are missing, memberCapCell is
                        // null here.
                        GameClient.FamilyTableCell memberCapCell = GameClient.game_client_.getFamilyTableCell(GameClient.game_client_.family_data_.lev_ + 1);
                        if (memberCapCell == null)
                        {
                            memberCapCell = GameClient.game_client_.getFamilyTableCell(GameClient.game_client_.family_data_.lev_);
                        }
                        // The "{0}" placeholder in the description is replaced with the member
                        // cap, e.g. "max {0}" with a cap of 30 becomes "max 30".
                        this.m_des = this.m_des.Replace("{0}", memberCapCell.max_members_.ToString());
                        // At guild level 0 the costs stay "0" and 0. chamberCell also stays null, so
                        // the warehouse fill fields are never set.
                        if (GameClient.game_client_.family_data_.lev_ != 0)
                        {
                            chamberCell = GameClient.game_client_.getFamilyTableCell(GameClient.game_client_.family_data_.lev_);
                            if (chamberCell != null)
                            {
                                // Chamber costs are element 0 of the current level's cost arrays;
                                // WorkShopItemData instead indexes these arrays by its def type.
                                this.m_coinCost = chamberCell.build_lev_coin_costs[0].ToString();
                                this.m_hufuCost = chamberCell.build_lev_stone_costs[0].ToString();
                                coinCost = chamberCell.build_lev_coin_costs[0];
                                stoneCost = chamberCell.build_lev_stone_costs[0];
                            }
                        }
                        // Only Chamber sets buildLevel to the guild level. For other types buildLevel
                        // stays 0, so the name reads level 0 and buildLevel >= levelCap needs levelCap
                        // to be 0 or less.
                        buildLevel = GameClient.game_client_.family_data_.lev_;
                        // A cap of 10 makes the later buildLevel >= levelCap check block Chamber
                        // from guild level 10 on. BuildLevelUp uses the same 10 to pick its
                        // max-level message.
                        levelCap = 10;
                    }
                    // belowOpenLevel is true while the guild is still below the level that opens
                    // this building.
                    bool belowOpenLevel = lev_ < familyLevelUpData.m_limitLevel;
                    int needLevel = 0;
                    string str = string.Empty;
                    this.m_canLevelUp = true;
                    // Only non-Chamber types get a requirement text and needLevel; Chamber keeps
                    // str empty and needLevel 0 and is limited only by costs, cap, rank and open
                    // level.
                    if (type != FamilyFuncType.Chamber)
                    {
                        if (!belowOpenLevel)
                        {
                            bool showNeedLevel = false;
                            // needLevel is the guild level the next upgrade needs. Example: cell level
                            // 3 at guild level 3 gives needLevel = 4 and showNeedLevel true.
                            if (levelCap < GameClient.game_client_.family_data_.lev_)
                            {
                                // When the cell's level is below the guild level, needLevel takes
                                // the cell's level; the needLevel <= buildLevel check near the end
                                // compares it with buildLevel.
                                needLevel = cell.lev_;
                                showNeedLevel = true;
                            }
                            else if (levelCap == GameClient.game_client_.family_data_.lev_)
                            {
                                needLevel = GameClient.game_client_.family_data_.lev_ + 1;
                                showNeedLevel = true;
                            }
                            else
                            {
                                needLevel = GameClient.game_client_.family_data_.lev_ + 1;
                                showNeedLevel = false;
                            }
                            // No requirement text is shown in the case where levelCap exceeds the
                            // guild level.
                            if (!showNeedLevel)
                            {
                                str = string.Empty;
                            }
                            else if (familyLevelUpData.m_showBtn)
                            {
                                // Because buildLevel is 0 for these types, this is false only at guild
                                // level 0.
                                this.m_canLevelUp = GameClient.game_client_.family_data_.lev_ != buildLevel;
                                if (!this.m_canLevelUp)
                                {
                                    // The blocked text shows needLevel, while the allowed text
                                    // below shows buildLevel + 1, which is always 1 for these
                                    // types. Example: at guild level 4, needLevel 5 goes in the
                                    // blocked text and 1 in the other.
                                    str = string.Format("[ff3a68]需要[ffe957]{0}[-]等级达到{1}级才可升级", m_sysName, needLevel.ToString());
                                }
                                else
                                {
                                    str = string.Format("[85d8ff]需要[ffe957]{0}[-]等级达到{1}级才可升级", m_sysName, (buildLevel + 1).ToString());
                                }
                            }
                            else
                            {
                                // When the config row hides the upgrade button, the building is
                                // shown as not upgradable with a fixed text.
                                str = "[ff3a68]当前建筑不可升级";
                                this.m_canLevelUp = false;
                            }
                        }
                        else
                        {
                            // Below the opening level, needLevel and the text both use the opening
                            // level. Example: limit 3 at guild level 1 shows 3.
                            needLevel = familyLevelUpData.m_limitLevel;
                            str = string.Format("[ff3a68]需要[ffe957]{0}[-]等级达到{1}级才可开启", m_sysName, familyLevelUpData.m_limitLevel.ToString());
                            this.m_canLevelUp = false;
                        }
                    }
                    // For non-Chamber types coinCost and stoneCost are 0, so the resource checks
                    // pass while the active counts are not negative. The cap check blocks Chamber
                    // at guild level 10, where 10 >= 10.
                    if ((coinCost > family_active_.coin_) || ((stoneCost > family_active_.stone_) || (buildLevel >= levelCap)))
                    {
                        this.m_canLevelUp = false;
                    }
                    this.m_limit = str;
                    // The name puts buildLevel before the building's sys name, e.g. 3 and the
                    // Chamber name give "3级" followed by that name.
                    this.m_name = string.Format("{0}级{1}", buildLevel.ToString(), familyLevelUpData.m_sysName);
                    int rank_ = GameClient.game_client_.family_player_.rank_;
                    // The rank row comes from the current player's rank. When it is missing, the
                    // method returns before m_showBtn, the cost ints and the warehouse fields are
                    // set, so m_canLevelUp keeps the result of the checks so far.
                    FamilySysRankLimitData rankLimitData = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(rank_);
                    if (rankLimitData == null)
                    {
                        return;
                    }
                    // Types without a rank flag in this chain, such as Welfare, keep rankAllowed
                    // true.
                    bool rankAllowed = true;
                    if (type == FamilyFuncType.Chamber)
                    {
                        rankAllowed = rankLimitData.m_chamberLevUp;
                    }
                    else if (type == FamilyFuncType.Warehouse)
                    {
                        rankAllowed = rankLimitData.m_warehouseLevUp;
                    }
                    else if (type == FamilyFuncType.WorkShop)
                    {
                        rankAllowed = rankLimitData.m_workShopLevUp;
                    }
                    else if (type == FamilyFuncType.Beastiary)
                    {
                        rankAllowed = rankLimitData.m_beastiaryLevUp;
                    }
                    else if (type == FamilyFuncType.Shop)
                    {
                        rankAllowed = rankLimitData.m_shopLevUp;
                    }
                    this.m_showBtn = familyLevelUpData.m_showBtn;
                    if (!rankAllowed)
                    {
                        this.m_canLevelUp = false;
                    }
                    if (belowOpenLevel)
                    {
                        this.m_canLevelUp = false;
                    }
                    // This stops non-Chamber types when the required level does not exceed the
                    // current buildLevel.
                    if ((type != FamilyFuncType.Chamber) && (needLevel <= buildLevel))
                    {
                        this.m_canLevelUp = false;
                    }
                    // For non-Chamber types these stay 0, so callers pass zero costs to
                    // BuildLevelUp.
                    this.m_costCoin = coinCost;
                    this.m_costStone = stoneCost;
                    // chamberCell is set only for Chamber above guild level 0, so the fill ratios
                    // are set only then. Example: coin 500 with a maximum of 2000 gives 0.25 and
                    // "500/2000".
                    if (chamberCell != null)
                    {
                        this.m_coinHave = ((float) family_active_.coin_) / ((float) cell.warehouse_coin_max_);
                        this.m_hufuHave = ((float) family_active_.stone_) / ((float) cell.warehouse_stone_max_);
                        this.m_curCoin = string.Format("{0}/{1}", family_active_.coin_.ToString(), cell.warehouse_coin_max_.ToString());
                        this.m_curHufu = string.Format("{0}/{1}", family_active_.stone_.ToString(), cell.warehouse_stone_max_.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks the type up in the static table, which holds only Chamber; every other type falls back
    /// to 8.
    /// </summary>
    public static int GetBuildDefIndex(FamilyFuncType type)
    {
        if (m_functypeToBuildDic.ContainsKey((int) type))
        {
            return (int) m_functypeToBuildDic[(int) type];
        }
        return 8;
    }

    private static Dictionary<int, GameClient.SFamily_Active.Family_Build_Def> m_functypeToBuildDic = new Dictionary<int, GameClient.SFamily_Active.Family_Build_Def> { { (int) FamilyFuncType.Chamber, GameClient.SFamily_Active.Family_Build_Def.Chamber } };
}

public class WorkShopItemData
{
    /// <summary>
    /// Per-entry state for one sub-building shown in the WorkShop or Welfare list.
    /// </summary>
    public string m_icon;
    public int m_curLev;
    public int m_curFamilyLev;
    public int m_activate;
    public FamilyFuncType m_giftType;
    public FamilyFuncType m_funcType;
    public GameClient.SFamily_Active.Family_Build_Def m_defType;
    public float m_coinHave;
    public float m_hufuHave;
    public string m_curCoin;
    public string m_curHufu;
    public int m_costCoin;
    public int m_costHuf;
    public List<string> m_upLevWelfareList;
    public string m_des;
    /// <summary>
    /// m_isFull marks the building at its max level; m_isUpLev marks that an upgrade is currently
    /// allowed.
    /// </summary>
    public bool m_isFull;
    public bool m_isUpLev;
    /// <summary>
    /// Starts true and is cleared when the rank row is missing or denies the Chamber permission.
    /// </summary>
    public bool m_chamberLevUp;
    /// <summary>
    /// Holds the text of the last failed check, or stays empty.
    /// </summary>
    public string m_power;
    public bool m_hufuRed;
    public bool m_coinRed;
    public bool m_redActive;
    /// <summary>
    /// Both dictionaries are keyed by the int value of FamilyFuncType and hold the same seven keys.
    /// </summary>
    private Dictionary<int, string> m_iconDic;
    private Dictionary<int, GameClient.SFamily_Active.Family_Build_Def> m_clientAsServerDic;

    /// <summary>
    /// Types missing from m_clientAsServerDic return right after the dictionaries are built. They
    /// keep empty strings, m_chamberLevUp true and m_redActive false, so they never show a red
    /// point.
    /// </summary>
    public WorkShopItemData(FamilyFuncType elementType)
    {
        this.m_icon = string.Empty;
        this.m_curCoin = string.Empty;
        this.m_curHufu = string.Empty;
        this.m_upLevWelfareList = new List<string>();
        this.m_des = string.Empty;
        this.m_chamberLevUp = true;
        this.m_power = string.Empty;
        this.m_iconDic = new Dictionary<int, string> { 
            { 11, "juntuan_Active_1" },
            { 12, "juntuan_Active_2" },
            { 10, "juntuan_Active_3" },
            { 13, "juntuan_Active_4" },
            { 15, "juntuan_Active_5" },
            { 9, "juntuan_Active_7" },
            { 4, "juntuan_Active_6" }
        };
        this.m_clientAsServerDic = new Dictionary<int, GameClient.SFamily_Active.Family_Build_Def> { 
            { 12, GameClient.SFamily_Active.Family_Build_Def.XueQiu },
            { 11, GameClient.SFamily_Active.Family_Build_Def.ShouHuDian },
            { 10, GameClient.SFamily_Active.Family_Build_Def.YaoDing },
            { 13, GameClient.SFamily_Active.Family_Build_Def.QiangWeiWu },
            { 15, GameClient.SFamily_Active.Family_Build_Def.LuoShuZhen },
            { 4, GameClient.SFamily_Active.Family_Build_Def.Ornaggun },
            { 9, GameClient.SFamily_Active.Family_Build_Def.CaoMaJiao }
        };
        this.m_giftType = elementType;
        if (!this.m_clientAsServerDic.ContainsKey((int) this.m_giftType))
        {
            return;
        }
        this.m_defType = this.m_clientAsServerDic[(int) this.m_giftType];
        // The guild level and the building's own level are read from live client data each time an
        // instance is built.
        this.m_curFamilyLev = GameClient.game_client_.family_data_.lev_;
        GameClient.FamilyTableCell cell = GameClient.game_client_.getFamilyTableCell(this.m_curFamilyLev);
        GameClient.SFamily_Active family_active_ = GameClient.game_client_.family_active_;
        this.m_curLev = family_active_.GetBuildLev(this.m_defType);
        // This row is looked up by the building's level, not the guild level. Its arrays are then
        // indexed by the def type's int value to get this building's open flag and costs.
        GameClient.FamilyTableCell buildLevelCell = GameClient.game_client_.getFamilyTableCell(this.m_curLev);
        // At building level 0, m_activate and the costs stay 0, and the m_activate check later
        // blocks the upgrade. For a non-zero level with no table row, the constructor returns
        // early.
        if (this.m_curLev == 0)
        {
            this.m_activate = 0;
        }
        else
        {
            if (buildLevelCell == null)
            {
                return;
            }
            this.m_activate = buildLevelCell.build_open_infos[(int) this.m_defType];
            this.m_costCoin = buildLevelCell.build_lev_coin_costs[(int) this.m_defType];
            this.m_costHuf = buildLevelCell.build_lev_stone_costs[(int) this.m_defType];
        }
        // m_iconDic has the same keys as m_clientAsServerDic, so this branch runs for every type
        // that passed the first return.
        if (this.m_iconDic.ContainsKey((int) this.m_giftType))
        {
            this.m_icon = this.m_iconDic[(int) this.m_giftType];
            FamilyBulidWelfareMap dataMap = TGLocalDataManager.getInstance().GetDataMap<FamilyBulidWelfareMap>();
            if (dataMap != null)
            {
                this.m_upLevWelfareList.Clear();
                // The welfare row is indexed by the building's current level, unlike
                // FamilyBulidMgrData, which uses the guild level or 0.
                FamilyBulidWelfareItem dataById = dataMap.GetDataById((int) this.m_giftType, this.m_curLev);
                if (dataById != null)
                {
                    string item = dataById.des1.Trim();
                    if (item != string.Empty)
                    {
                        this.m_upLevWelfareList.Add(dataById.des1.Trim());
                    }
                    item = dataById.des2.Trim();
                    if (item != string.Empty)
                    {
                        this.m_upLevWelfareList.Add(item);
                    }
                    item = dataById.des3.Trim();
                    if (item != string.Empty)
                    {
                        this.m_upLevWelfareList.Add(item);
                    }
                    item = dataById.des4.Trim();
                    if (item != string.Empty)
                    {
                        this.m_upLevWelfareList.Add(item);
                    }
                }
            }
        }
        // The warehouse fill uses the guild-level cell, so every item in a list shows the same
        // ratios.
        if (cell != null)
        {
            this.m_coinHave = ((float) family_active_.coin_) / ((float) cell.warehouse_coin_max_);
            this.m_hufuHave = ((float) family_active_.stone_) / ((float) cell.warehouse_stone_max_);
            this.m_curCoin = string.Format("{0}/{1}", family_active_.coin_.ToString(), cell.warehouse_coin_max_.ToString());
            this.m_curHufu = string.Format("{0}/{1}", family_active_.stone_.ToString(), cell.warehouse_stone_max_.ToString());
        }
        FamilyLevelUpDataMap localDataMap = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>();
        if (localDataMap == null)
        {
            return;
        }
        FamilyLevelUpData familyLevelUpData = localDataMap.GetFamilyLevelUpData(this.m_giftType);
        if (familyLevelUpData != null)
        {
            this.m_des = familyLevelUpData.m_des;
        }
        int buildMaxLev = GameClient.game_client_.getFamilyBuildMaxLev((int) this.m_defType);
        // Example: level 5 with a max of 5 gives true.
        this.m_isFull = this.m_curLev >= buildMaxLev;
        // m_isUpLev starts true and each check below can only clear it. If the rank map is
        // missing, the return skips the final copy, so m_redActive stays false.
        this.m_isUpLev = true;
        FamilySysRankLimitDataMap map3 = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>();
        if (map3 == null)
        {
            return;
        }
        // A missing rank row is treated as having no upgrade permission.
        FamilySysRankLimitData rankLimitData = map3.GetRankLimitData(GameClient.game_client_.family_player_.rank_);
        // Every sub-building uses the Chamber permission flag. The failing checks run in order, so
        // each later one overwrites m_power: full beats guild level, which beats coin, which beats
        // stone. Short of both coin and stone at max level, both red flags are set but m_power
        // holds the full-level text.
        if ((rankLimitData != null) && rankLimitData.m_chamberLevUp)
        {
            if (this.m_activate == 0)
            {
                this.m_isUpLev = false;
            }
            if (family_active_.stone_ < this.m_costHuf)
            {
                this.m_isUpLev = false;
                this.m_power = "虎符不足";
                this.m_hufuRed = true;
            }
            if (family_active_.coin_ < this.m_costCoin)
            {
                this.m_isUpLev = false;
                this.m_power = "金币不足";
                this.m_coinRed = true;
            }
            // A building cannot pass the guild level; guild level 5 with a building at 5 blocks
            // the upgrade.
            if (this.m_curFamilyLev <= this.m_curLev)
            {
                this.m_isUpLev = false;
                this.m_power = "大本营等级不足";
            }
            if (this.m_isFull)
            {
                this.m_isUpLev = false;
                this.m_power = "等级已满";
            }
        }
        else
        {
            // With no rank row or no permission, both flags are cleared and m_power stays empty.
            this.m_chamberLevUp = false;
            this.m_isUpLev = false;
        }
        // The red point shows exactly when the upgrade is allowed.
        this.m_redActive = this.m_isUpLev;
    }
}
