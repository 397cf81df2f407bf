/*
 * Reads a game's conquest-mode data out of native memory and turns it into managed objects.
 * Classes prefixed with S use sequential layout with 4-byte packing to match native records, and
 * hold raw IntPtr slots. Their accessor methods call Marshal.PtrToStructure on demand, returning
 * null for a zero pointer, or walk a fixed-size pointer array until the first zero entry. The
 * unprefixed classes are owned copies built through a constructor that forwards to CopyFrom, which
 * calls those accessors and wraps each nested record. Native memory therefore has to stay valid
 * only until CopyFrom returns, and later reads go to the managed copies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Pack = 4 caps field alignment at 4 bytes, so the layout is card_sid_ at offset 0, the three
/// bytes at 4, 5 and 6, fight_ability_ padded to 8, status_ at 12, and the size rounded up to 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerCardInfo
{
    public int card_sid_;
    public byte level_;
    public byte rank_;
    public byte star_;
    public int fight_ability_;
    /// <summary>
    /// Stored as a raw byte here; ConquerCardInfo casts it to EConquerUnitStatus.
    /// </summary>
    public byte status_;

    public SConquerCardInfo()
    {
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerBattleUnit
{
    /// <summary>
    /// ByValArray with SizeConst = 3 lays three pointers inline in the record rather than pointing
    /// to a separate array, so the marshaler always yields exactly three slots.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public IntPtr[] cards_;
    public byte status_;

    public SConquerBattleUnit()
    {
    }

    /// <summary>
    /// Returns a new list on every call, empty when cards_ is null or its first slot is zero.
    /// </summary>
    public List<SConquerCardInfo> getCards()
    {
        List<SConquerCardInfo> cards = new List<SConquerCardInfo>();
        if (cards_ != null)
        {
            for (int i = 0; i < cards_.Length; i++)
            {
                // Stopping at the first zero pointer means a filled slot after a gap is never
                // read; with slots {p, 0, q}, only p is examined.
                if (cards_[i] == IntPtr.Zero)
                {
                    break;
                }
                // Each call marshals a fresh object from the pointed-to memory, so the result
                // reflects native memory at the moment of the call.
                SConquerCardInfo card = (SConquerCardInfo)Marshal.PtrToStructure(cards_[i], typeof(SConquerCardInfo));
                // A card whose sid is zero or negative is skipped, but scanning goes on, unlike
                // the zero-pointer case above.
                if (card.card_sid_ > 0)
                {
                    cards.Add(card);
                }
            }
        }
        return cards;
    }
}

/// <summary>
/// With 4-byte packing, id_ takes offsets 0 to 7, the four ints sit at 8, 12, 16 and 20, prof_id_
/// at 24, and player_fight_ is padded to 28 instead of 25.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerorInfo
{
    public long id_;
    public int head_icon_id_;
    public int frame_icon_id_;
    public int player_level_;
    public int player_vip_level_;
    public byte prof_id_;
    public int player_fight_;
    /// <summary>
    /// The marshaler reads this string from native memory and creates a managed string for it.
    /// </summary>
    public string playerName_;

    public SConquerorInfo()
    {
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerorBattleBaseInfo
{
    public int id_;
    public EConquerStage stage_;
    public byte round_;
    public EConquerBattleStatus status_;

    public SConquerorBattleBaseInfo()
    {
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerorBattleResult
{
    public EConquerUnitStatus status_;
    public int score_;
    public byte drawed_reward_;
    public string record_id_;

    public SConquerorBattleResult()
    {
    }
}

/// <summary>
/// Holds six pointers to separately allocated records. Each accessor below marshals its record anew
/// on every call, or returns null when the pointer is zero.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerBattleInfo
{
    public IntPtr base_info_;
    public IntPtr conqueror1_;
    public IntPtr conqueror2_;
    public IntPtr unit1_;
    public IntPtr unit2_;
    public IntPtr result_;

    public SConquerBattleInfo()
    {
    }

    /// <summary>
    /// Calls baseInfo twice, so the base record is marshaled twice. A zero base pointer gives 0,
    /// which getBattleInfos treats the same as a non-positive id.
    /// </summary>
    public int ID()
    {
        if (baseInfo() != null)
        {
            return baseInfo().id_;
        }
        return 0;
    }

    public SConquerorBattleBaseInfo baseInfo()
    {
        if (base_info_ != IntPtr.Zero)
        {
            return (SConquerorBattleBaseInfo)Marshal.PtrToStructure(base_info_, typeof(SConquerorBattleBaseInfo));
        }
        return null;
    }

    public SConquerorInfo conqueror1()
    {
        if (conqueror1_ != IntPtr.Zero)
        {
            return (SConquerorInfo)Marshal.PtrToStructure(conqueror1_, typeof(SConquerorInfo));
        }
        return null;
    }

    public SConquerorInfo conqueror2()
    {
        if (conqueror2_ != IntPtr.Zero)
        {
            return (SConquerorInfo)Marshal.PtrToStructure(conqueror2_, typeof(SConquerorInfo));
        }
        return null;
    }

    public SConquerBattleUnit unit1()
    {
        if (unit1_ != IntPtr.Zero)
        {
            return (SConquerBattleUnit)Marshal.PtrToStructure(unit1_, typeof(SConquerBattleUnit));
        }
        return null;
    }

    public SConquerBattleUnit unit2()
    {
        if (unit2_ != IntPtr.Zero)
        {
            return (SConquerBattleUnit)Marshal.PtrToStructure(unit2_, typeof(SConquerBattleUnit));
        }
        return null;
    }

    public SConquerorBattleResult result()
    {
        if (result_ != IntPtr.Zero)
        {
            return (SConquerorBattleResult)Marshal.PtrToStructure(result_, typeof(SConquerorBattleResult));
        }
        return null;
    }
}

/// <summary>
/// Up to 13 battle pointers inline, followed by two 64-bit values that are copied as they are.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerBattleList
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
    public IntPtr[] batt_list_;
    public long prepare_time_;
    public long embattle_time_;

    public SConquerBattleList()
    {
    }

    /// <summary>
    /// Same scan as getCards: it stops at the first zero pointer and skips battles whose ID() is
    /// not positive.
    /// </summary>
    public List<SConquerBattleInfo> getBattleInfos()
    {
        List<SConquerBattleInfo> battles = new List<SConquerBattleInfo>();
        if (batt_list_ != null)
        {
            for (int i = 0; i < batt_list_.Length; i++)
            {
                if (batt_list_[i] == IntPtr.Zero)
                {
                    break;
                }
                SConquerBattleInfo battle = (SConquerBattleInfo)Marshal.PtrToStructure(batt_list_[i], typeof(SConquerBattleInfo));
                // ID() marshals the base record again here, on top of the outer battle record
                // marshaled just above.
                if (battle.ID() > 0)
                {
                    battles.Add(battle);
                }
            }
        }
        return battles;
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerPeakClasliInfo
{
    public long conquerorID_1_;
    public long conquerorID_2_;
    public long winner_id_;
    public int battle_id_;
    public string record_id_;

    public SConquerPeakClasliInfo()
    {
    }
}

/// <summary>
/// Holds up to 8 participant pointers, then the round, 4 and 2 pairing pointers for the two later
/// rounds, one final pairing pointer, and top1_.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerPeakInfo
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public IntPtr[] conquerors_;
    public EConquerRound round_;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] clasli_4_;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public IntPtr[] clasli_2_;
    public IntPtr clasli_final_;
    public long top1_;

    public SConquerPeakInfo()
    {
    }

    public List<SConquerorInfo> getConquerors()
    {
        List<SConquerorInfo> conquerors = new List<SConquerorInfo>();
        if (conquerors_ != null)
        {
            for (int i = 0; i < conquerors_.Length; i++)
            {
                if (conquerors_[i] == IntPtr.Zero)
                {
                    break;
                }
                SConquerorInfo conqueror = (SConquerorInfo)Marshal.PtrToStructure(conquerors_[i], typeof(SConquerorInfo));
                // Entries with a non-positive id are dropped, which also keeps the id keys
                // ConquerPeakInfo builds from them positive.
                if (conqueror.id_ > 0L)
                {
                    conquerors.Add(conqueror);
                }
            }
        }
        return conquerors;
    }

    /// <summary>
    /// Unlike the participant list, pairings are not filtered by content; every record up to the
    /// first zero pointer is returned.
    /// </summary>
    public List<SConquerPeakClasliInfo> getClasli4()
    {
        List<SConquerPeakClasliInfo> clashes = new List<SConquerPeakClasliInfo>();
        if (clasli_4_ != null)
        {
            for (int i = 0; i < clasli_4_.Length; i++)
            {
                if (clasli_4_[i] == IntPtr.Zero)
                {
                    break;
                }
                clashes.Add((SConquerPeakClasliInfo)Marshal.PtrToStructure(clasli_4_[i], typeof(SConquerPeakClasliInfo)));
            }
        }
        return clashes;
    }

    public List<SConquerPeakClasliInfo> getClasli2()
    {
        List<SConquerPeakClasliInfo> clashes = new List<SConquerPeakClasliInfo>();
        if (clasli_2_ != null)
        {
            for (int i = 0; i < clasli_2_.Length; i++)
            {
                if (clasli_2_[i] == IntPtr.Zero)
                {
                    break;
                }
                clashes.Add((SConquerPeakClasliInfo)Marshal.PtrToStructure(clasli_2_[i], typeof(SConquerPeakClasliInfo)));
            }
        }
        return clashes;
    }

    /// <summary>
    /// The single final pairing is marshaled only when its pointer is set, so callers must handle
    /// null.
    /// </summary>
    public SConquerPeakClasliInfo getClasliFinal()
    {
        if (clasli_final_ != IntPtr.Zero)
        {
            return (SConquerPeakClasliInfo)Marshal.PtrToStructure(clasli_final_, typeof(SConquerPeakClasliInfo));
        }
        return null;
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerPeakTop3Info
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public IntPtr[] top3_;

    public SConquerPeakTop3Info()
    {
    }

    /// <summary>
    /// Keeps ranks whose db_player_id_ is non-zero, after stopping at the first zero pointer among
    /// the three slots.
    /// </summary>
    public List<SconquerRankList> getTop3Infos()
    {
        List<SconquerRankList> ranks = new List<SconquerRankList>();
        if (top3_ != null)
        {
            for (int i = 0; i < top3_.Length; i++)
            {
                if (top3_[i] == IntPtr.Zero)
                {
                    break;
                }
                SconquerRankList rank = (SconquerRankList)Marshal.PtrToStructure(top3_[i], typeof(SconquerRankList));
                if (rank.db_player_id_ != 0L)
                {
                    ranks.Add(rank);
                }
            }
        }
        return ranks;
    }
}

/// <summary>
/// A managed holder for the top-three ranking rows, filled from SConquerPeakTop3Info and converted
/// for display by getTop3.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class ConquerPeakTop3Info
{
    public List<SconquerRankList> rank_top3_;

    public ConquerPeakTop3Info()
    {
        rank_top3_ = new List<SconquerRankList>();
    }

    public ConquerPeakTop3Info(SConquerPeakTop3Info info)
    {
        rank_top3_ = new List<SconquerRankList>();
        CopyFrom(info);
    }

    /// <summary>
    /// Appends to rank_top3_ without clearing it, so calling CopyFrom twice on the same object
    /// doubles the entries.
    /// </summary>
    public void CopyFrom(SConquerPeakTop3Info info)
    {
        List<SconquerRankList> ranks = info.getTop3Infos();
        for (int i = 0; i < ranks.Count; i++)
        {
            rank_top3_.Add(ranks[i]);
        }
    }

    /// <summary>
    /// Builds one player pack per stored rank and stops at the first rank with a zero player id, so
    /// an empty list yields an empty result.
    /// </summary>
    public List<GameClient.Locate_PlayerInfo_Pack> getTop3()
    {
        List<GameClient.Locate_PlayerInfo_Pack> players = new List<GameClient.Locate_PlayerInfo_Pack>();
        if (rank_top3_.Count != 0)
        {
            for (int i = 0; i < rank_top3_.Count; i++)
            {
                SconquerRankList rank = rank_top3_[i];
                if (rank.db_player_id_ == 0L)
                {
                    break;
                }
                GameClient.Locate_PlayerInfo_Pack player = new GameClient.Locate_PlayerInfo_Pack();
                player.lev_ = rank.player_level;
                player.wingId_ = rank.wing_id_;
                player.fashioId_ = rank.fashion_id_;
                // These byte casts keep only the low 8 bits; a hair_id_ of 300 becomes 44, and
                // values from 0 to 255 pass unchanged.
                player.prof_ = (byte)rank.player_pro_id;
                player.vip_ = (byte)rank.player_vip_level;
                player.hair_plant_id_ = (byte)rank.hair_id_;
                player.body_plant_id_ = (byte)rank.body_id_;
                player.custom_hair_color_ = rank.hair_color_;
                player.custom_body_color_ = rank.body_color_;
                player.headIcon_id_ = rank.head_icon_id;
                player.id_ = rank.db_player_id_;
                player.com_fight_ability_ = rank.player_fight_;
                player.name_ = rank.playerName_;
                player.family_name_ = rank.family_name_;
                player.weapon_level_ = rank.weapon_level_;
                // Set to 1 for every player produced here, whatever the rank data holds.
                player.show_appearace_ = 1;
                players.Add(player);
            }
        }
        return players;
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerLogInfo
{
    public string name1_;
    public string name2_;
    public int score_;

    /// <summary>
    /// Both names start as empty strings rather than null, so readers can use them before any data
    /// is assigned.
    /// </summary>
    public SConquerLogInfo()
    {
        name1_ = string.Empty;
        name2_ = string.Empty;
        score_ = 0;
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerShopInfo
{
    public int item_sid_;
    public int state_;
    public int exchange_times_;
    public int max_times_;
    /// <summary>
    /// Both fields are pointers to GameClient.PlayerReward records and are read through getShopCost
    /// and getShopReward.
    /// </summary>
    public IntPtr cost_items_;
    public IntPtr reward_items_;

    public SConquerShopInfo()
    {
    }

    /// <summary>
    /// Marshals a new PlayerReward from cost_items_ on each call, or returns null for a zero
    /// pointer.
    /// </summary>
    public GameClient.PlayerReward getShopCost()
    {
        if (cost_items_ != IntPtr.Zero)
        {
            return (GameClient.PlayerReward)Marshal.PtrToStructure(cost_items_, typeof(GameClient.PlayerReward));
        }
        return null;
    }

    public GameClient.PlayerReward getShopReward()
    {
        if (reward_items_ != IntPtr.Zero)
        {
            return (GameClient.PlayerReward)Marshal.PtrToStructure(reward_items_, typeof(GameClient.PlayerReward));
        }
        return null;
    }
}

/// <summary>
/// A managed copy of a shop entry whose cost and reward are owned PlayerReward objects instead of
/// pointers.
/// </summary>
public class ConquerShopInfo
{
    public int item_sid_;
    public int state_;
    public int exchange_times_;
    public int max_times_;
    public GameClient.PlayerReward cost_items_;
    public GameClient.PlayerReward reward_items_;

    /// <summary>
    /// The parameterless constructor creates empty reward objects, so both fields are non-null from
    /// the start.
    /// </summary>
    public ConquerShopInfo()
    {
        item_sid_ = 0;
        state_ = 0;
        exchange_times_ = 0;
        max_times_ = 0;
        cost_items_ = new GameClient.PlayerReward();
        reward_items_ = new GameClient.PlayerReward();
    }

    /// <summary>
    /// Goes straight to CopyFrom without pre-creating rewards, so a zero pointer in the source
    /// leaves that field null.
    /// </summary>
    public ConquerShopInfo(SConquerShopInfo info)
    {
        CopyFrom(info);
    }

    public void CopyFrom(SConquerShopInfo info)
    {
        item_sid_ = info.item_sid_;
        state_ = info.state_;
        exchange_times_ = info.exchange_times_;
        max_times_ = info.max_times_;
        // getShopCost is called once for the check and again for the assignment, so the cost
        // record is marshaled twice.
        if (info.getShopCost() != null)
        {
            cost_items_ = info.getShopCost();
        }
        if (info.getShopReward() != null)
        {
            reward_items_ = info.getShopReward();
        }
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerBetInfo
{
    public int theOdds_;
    public int jackpot_Money_;
    /// <summary>
    /// Points to the participant record for the bet, read through getBetTarget.
    /// </summary>
    public IntPtr info_;

    public SConquerBetInfo()
    {
    }

    public SConquerorInfo getBetTarget()
    {
        if (info_ != IntPtr.Zero)
        {
            return (SConquerorInfo)Marshal.PtrToStructure(info_, typeof(SConquerorInfo));
        }
        return null;
    }
}

public class ConquerRealBetInfo
{
    public int theOdds_;
    public int jackpot_Money_;
    public SConquerorInfo info_;

    public ConquerRealBetInfo()
    {
        theOdds_ = 0;
        jackpot_Money_ = 0;
        info_ = new SConquerorInfo();
    }

    public ConquerRealBetInfo(SConquerBetInfo info)
    {
        CopyFrom(info);
    }

    /// <summary>
    /// Copies the two numbers directly. info_ is replaced only when the source pointer is non-zero,
    /// so otherwise it keeps its earlier value, which is null when reached from the converting
    /// constructor.
    /// </summary>
    public void CopyFrom(SConquerBetInfo info)
    {
        theOdds_ = info.theOdds_;
        jackpot_Money_ = info.jackpot_Money_;
        if (info.getBetTarget() != null)
        {
            info_ = info.getBetTarget();
        }
    }
}

/// <summary>
/// Mirrors one ranking row in native order. getTop3Infos filters these rows on db_player_id_, and
/// getTop3 copies the appearance, level and name fields into player packs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SconquerRankList
{
    public long db_player_id_;
    public int head_icon_id;
    public int player_level;
    public int player_vip_level;
    public int billboard_type_;
    public int sort_index;
    public int billboard_prop1_;
    public int billboard_prop2_;
    public byte loginform;
    public byte lobbyform;
    public byte lobbytrace;
    public byte qqvipflag;
    public int player_pro_id;
    public int player_fight_;
    public int fashion_id_;
    public int wing_id_;
    public int hair_id_;
    public int hair_color_;
    public int body_id_;
    public int body_color_;
    public int weapon_level_;
    public string playerName_;
    public string family_name_;
    public string family_notice_;

    public SconquerRankList()
    {
    }
}

public class SConquerBattleSchedule
{
    /// <summary>
    /// Reserves 13 inline pointer slots; nothing in this class reads them.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
    public IntPtr[] battle_schedule_;

    public SConquerBattleSchedule()
    {
    }
}

public class SConquerRetrospectInfo
{
    /// <summary>
    /// Fields here are typed objects, not pointers, so no accessor marshaling is involved.
    /// </summary>
    public SConquerPeakInfo peak_info_;
    public SConquerBattleSchedule my_retrospect_;

    public SConquerRetrospectInfo()
    {
    }
}

/// <summary>
/// The managed copy of SConquerorInfo, used as the dictionary value in ConquerPeakInfo and as both
/// sides of ConquerBattleInfo.
/// </summary>
public class ConquerorInfo
{
    public long id_;
    public int head_icon_id_;
    public int frame_icon_id_;
    public int player_level_;
    public int player_vip_level_;
    public byte prof_id_;
    public int player_fight_;
    public string playerName_;

    public ConquerorInfo()
    {
        id_ = 0L;
        head_icon_id_ = 0;
        frame_icon_id_ = 0;
        player_level_ = 0;
        player_vip_level_ = 0;
        prof_id_ = 0;
        playerName_ = string.Empty;
    }

    public ConquerorInfo(SConquerorInfo info)
    {
        CopyFrom(info);
    }

    /// <summary>
    /// A field-by-field copy, so later changes to the source object do not reach this one.
    /// </summary>
    public void CopyFrom(SConquerorInfo info)
    {
        id_ = info.id_;
        head_icon_id_ = info.head_icon_id_;
        frame_icon_id_ = info.frame_icon_id_;
        player_level_ = info.player_level_;
        player_vip_level_ = info.player_vip_level_;
        prof_id_ = info.prof_id_;
        player_fight_ = info.player_fight_;
        // string.Copy throws ArgumentNullException if the marshaled name is null, so a record with
        // a null name cannot be copied by this method.
        playerName_ = string.Copy(info.playerName_);
    }
}

/// <summary>
/// Unlike SConquerCardInfo, status_ is held as EConquerUnitStatus here.
/// </summary>
public class ConquerCardInfo
{
    public int card_sid_;
    public byte level_;
    public byte rank_;
    public byte star_;
    public int fight_ability_;
    public EConquerUnitStatus status_;

    public ConquerCardInfo()
    {
        card_sid_ = 0;
        level_ = 0;
        rank_ = 0;
        star_ = 0;
        fight_ability_ = 0;
        status_ = EConquerUnitStatus.EConquerUnitStatus_Default;
    }

    public ConquerCardInfo(SConquerCardInfo info)
    {
        CopyFrom(info);
    }

    public void CopyFrom(SConquerCardInfo info)
    {
        card_sid_ = info.card_sid_;
        level_ = info.level_;
        rank_ = info.rank_;
        star_ = info.star_;
        fight_ability_ = info.fight_ability_;
        // The enum cast does no range check, so any byte value is kept even if EConquerUnitStatus
        // defines no member for it.
        status_ = (EConquerUnitStatus)info.status_;
    }
}

public class ConquerBattleUnit
{
    public List<ConquerCardInfo> cards_;
    public EConquerUnitStatus status_;

    public ConquerBattleUnit()
    {
        cards_ = new List<ConquerCardInfo>();
        status_ = EConquerUnitStatus.EConquerUnitStatus_Default;
    }

    public ConquerBattleUnit(SConquerBattleUnit info)
    {
        CopyFrom(info);
    }

    /// <summary>
    /// Rebuilds cards_ from scratch on each call, so the unit always matches the latest source;
    /// cards skipped by getCards never appear.
    /// </summary>
    public void CopyFrom(SConquerBattleUnit info)
    {
        List<SConquerCardInfo> cards = info.getCards();
        cards_ = new List<ConquerCardInfo>();
        for (int i = 0; i < cards.Count; i++)
        {
            cards_.Add(new ConquerCardInfo(cards[i]));
        }
        status_ = (EConquerUnitStatus)info.status_;
    }
}

/// <summary>
/// Defaults describe a battle that has not started: id 0, EConquerStage_Idle, round 0 and
/// EConquerBattleStatus_Prepare.
/// </summary>
public class ConquerorBattleBaseInfo
{
    public int id_;
    public EConquerStage stage_;
    public byte round_;
    public EConquerBattleStatus status_;

    public ConquerorBattleBaseInfo()
    {
        id_ = 0;
        stage_ = EConquerStage.EConquerStage_Idle;
        round_ = 0;
        status_ = EConquerBattleStatus.EConquerBattleStatus_Prepare;
    }

    public ConquerorBattleBaseInfo(SConquerorBattleBaseInfo info)
    {
        CopyFrom(info);
    }

    public void CopyFrom(SConquerorBattleBaseInfo info)
    {
        id_ = info.id_;
        stage_ = info.stage_;
        round_ = info.round_;
        status_ = info.status_;
    }
}

public class ConquerorBattleResult
{
    public EConquerUnitStatus status_;
    public int score_;
    public byte drawed_reward_;
    public string record_id_;

    /// <summary>
    /// record_id_ is not set here and stays null until CopyFrom assigns it.
    /// </summary>
    public ConquerorBattleResult()
    {
        status_ = EConquerUnitStatus.EConquerUnitStatus_Default;
        score_ = 0;
        drawed_reward_ = 0;
    }

    public ConquerorBattleResult(SConquerorBattleResult info)
    {
        CopyFrom(info);
    }

    public void CopyFrom(SConquerorBattleResult info)
    {
        status_ = info.status_;
        score_ = info.score_;
        drawed_reward_ = info.drawed_reward_;
        record_id_ = info.record_id_;
    }
}

/// <summary>
/// Aggregates the six parts of a battle as owned objects; the parameterless constructor fills all
/// six with defaults.
/// </summary>
public class ConquerBattleInfo
{
    public ConquerorBattleBaseInfo base_info_;
    public ConquerorInfo conqueror1_;
    public ConquerorInfo conqueror2_;
    public ConquerBattleUnit unit1_;
    public ConquerBattleUnit unit2_;
    public ConquerorBattleResult result_;

    public ConquerBattleInfo()
    {
        base_info_ = new ConquerorBattleBaseInfo();
        conqueror1_ = new ConquerorInfo();
        conqueror2_ = new ConquerorInfo();
        unit1_ = new ConquerBattleUnit();
        unit2_ = new ConquerBattleUnit();
        result_ = new ConquerorBattleResult();
    }

    public ConquerBattleInfo(SConquerBattleInfo info)
    {
        CopyFrom(info);
    }

    /// <summary>
    /// Each part is replaced only when its source pointer is set, and each accessor runs twice,
    /// once to test and once to copy. Reached from the converting constructor, a zero pointer
    /// leaves that part null.
    /// </summary>
    public void CopyFrom(SConquerBattleInfo info)
    {
        if (info.baseInfo() != null)
        {
            base_info_ = new ConquerorBattleBaseInfo(info.baseInfo());
        }
        if (info.conqueror1() != null)
        {
            conqueror1_ = new ConquerorInfo(info.conqueror1());
        }
        if (info.conqueror2() != null)
        {
            conqueror2_ = new ConquerorInfo(info.conqueror2());
        }
        if (info.unit1() != null)
        {
            unit1_ = new ConquerBattleUnit(info.unit1());
        }
        if (info.unit2() != null)
        {
            unit2_ = new ConquerBattleUnit(info.unit2());
        }
        if (info.result() != null)
        {
            result_ = new ConquerorBattleResult(info.result());
        }
    }

    /// <summary>
    /// These properties read through to base_info_ and result_, so they need those objects to be
    /// non-null.
    /// </summary>
    public int ID
    {
        get { return base_info_.id_; }
    }

    public EConquerStage stage
    {
        get { return base_info_.stage_; }
    }

    public byte round
    {
        get { return base_info_.round_; }
    }

    /// <summary>
    /// The setter changes only this managed copy; the native record it was copied from stays as it
    /// was.
    /// </summary>
    public EConquerBattleStatus status
    {
        get { return base_info_.status_; }
        set { base_info_.status_ = value; }
    }

    /// <summary>
    /// Reads and writes result_.drawed_reward_, so it shares the null requirement on result_.
    /// </summary>
    public byte drawedRewardFlag
    {
        get { return result_.drawed_reward_; }
        set { result_.drawed_reward_ = value; }
    }
}

/// <summary>
/// Two 64-bit values that start at zero; nothing in this code sets or reads them.
/// </summary>
public class CountdownTime
{
    public long remain_time_;
    public long time_stamp_;

    public CountdownTime()
    {
        remain_time_ = 0L;
        time_stamp_ = 0L;
    }
}

/// <summary>
/// Keeps raw SConquerCardInfo records in the order add receives them, with no check for duplicates
/// or nulls.
/// </summary>
public class ConquerFormation
{
    public List<SConquerCardInfo> cards_;

    public ConquerFormation()
    {
        cards_ = new List<SConquerCardInfo>();
    }

    public void add(SConquerCardInfo card)
    {
        cards_.Add(card);
    }
}

/// <summary>
/// The managed copy of one pairing: the two participant ids, the winner id, the battle id and a
/// record id, which stays null until CopyFrom assigns it.
/// </summary>
public class ConquerPeakClasliInfo
{
    public long conquerorID_1_;
    public long conquerorID_2_;
    public long winner_id_;
    public int battle_id_;
    public string record_id_;

    public ConquerPeakClasliInfo()
    {
        conquerorID_1_ = 0L;
        conquerorID_2_ = 0L;
        winner_id_ = 0L;
        battle_id_ = 0;
    }

    public ConquerPeakClasliInfo(SConquerPeakClasliInfo info)
    {
        CopyFrom(info);
    }

    public void CopyFrom(SConquerPeakClasliInfo info)
    {
        conquerorID_1_ = info.conquerorID_1_;
        conquerorID_2_ = info.conquerorID_2_;
        winner_id_ = info.winner_id_;
        battle_id_ = info.battle_id_;
        record_id_ = info.record_id_;
    }
}

/// <summary>
/// Participants are held in a dictionary keyed by id, so pairing ids such as winner_id_ can be
/// looked up directly.
/// </summary>
public class ConquerPeakInfo
{
    public Dictionary<long, ConquerorInfo> conquerors_;
    public List<ConquerPeakClasliInfo> clasli_4_;
    public List<ConquerPeakClasliInfo> clasli_2_;
    public ConquerPeakClasliInfo clasli_final_;
    public long top1_;
    public EConquerRound round_;

    public ConquerPeakInfo()
    {
        conquerors_ = new Dictionary<long, ConquerorInfo>();
        clasli_4_ = new List<ConquerPeakClasliInfo>();
        clasli_2_ = new List<ConquerPeakClasliInfo>();
        clasli_final_ = new ConquerPeakClasliInfo();
        top1_ = 0L;
        round_ = EConquerRound.EConquerRound_Invalid;
    }

    public ConquerPeakInfo(SConquerPeakInfo info)
    {
        CopyFrom(info);
    }

    /// <summary>
    /// Rebuilds the participant map and both pairing lists on each call. clasli_final_ is replaced
    /// only when the final pointer is set.
    /// </summary>
    public void CopyFrom(SConquerPeakInfo info)
    {
        List<SConquerorInfo> conquerors = info.getConquerors();
        conquerors_ = new Dictionary<long, ConquerorInfo>();
        for (int i = 0; i < conquerors.Count; i++)
        {
            ConquerorInfo conqueror = new ConquerorInfo(conquerors[i]);
            // Dictionary.Add throws ArgumentException on a repeated key, so two participants with
            // the same id make the whole copy fail at this point.
            conquerors_.Add(conqueror.id_, conqueror);
        }

        List<SConquerPeakClasliInfo> clashes4 = info.getClasli4();
        clasli_4_ = new List<ConquerPeakClasliInfo>();
        for (int i = 0; i < clashes4.Count; i++)
        {
            clasli_4_.Add(new ConquerPeakClasliInfo(clashes4[i]));
        }

        List<SConquerPeakClasliInfo> clashes2 = info.getClasli2();
        clasli_2_ = new List<ConquerPeakClasliInfo>();
        for (int i = 0; i < clashes2.Count; i++)
        {
            clasli_2_.Add(new ConquerPeakClasliInfo(clashes2[i]));
        }

        if (info.getClasliFinal() != null)
        {
            clasli_final_ = new ConquerPeakClasliInfo(info.getClasliFinal());
        }
        // top1_ and round_ are copied as they are, with no check against the participant map.
        top1_ = info.top1_;
        round_ = info.round_;
    }
}
