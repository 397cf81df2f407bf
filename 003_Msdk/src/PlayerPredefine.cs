/*
 * Decides where the player screen shows red-dot hints and whether its tabs are open. SubSysDic
 * maps each player tab to the system limit that gates it. The checks here and in PlayerSys use it
 * to test whether a tab is open. PlayerStarTips compares the next star image's requirements with
 * the player's coin, field score and card rank. FashionTips scans six equip slots for an empty one
 * whose open level has been reached. CheckShowRedTips combines these with the artifact and soul
 * checks into one answer.
 */
using System.Collections.Generic;
using UICommon;
using UnityEngine;
using Ern;
using static GameClient;
using Module.Log;
using ProtoBuf;

using UnityLog = UnityEngine.Debug;
using Protocol;
using Network;
using TableConfig;

#region Common
//常用方法
public class PlayerPredefine
{
    //最大的
    public const int StarMaxLevel = 25;
    //系统类型
    public static Dictionary<int, ELimitSystemType> SubSysDic = new Dictionary<int, ELimitSystemType>()
    {
        { (int)PlayerSubState.Star, ELimitSystemType.ELST_WARMING_LIMIT },
        {(int)PlayerSubState.Soul, ELimitSystemType.ELST_SOUL_LIMIT},
        {(int)PlayerSubState.Clothes,ELimitSystemType.ELST_WARFASHION_OPEN_CLOTH_LIMIT},
        { (int)PlayerSubState.Wing, ELimitSystemType.ELST_WARFASHION_OPEN_WINGS_LIMIT },
        { (int)PlayerSubState.Artifact, ELimitSystemType.ELST_ARTIFACT_OPEN},
    };
    //装备分类装备时候的红点
    public static Dictionary<int, List<bool>> EquipFashionTips = null;

    /// <summary>
    /// Uses short-circuit ||, so the checks run in order and stop at the first true; a star hint
    /// alone skips the fashion, artifact and soul checks.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        return PlayerStarTips() ||
               FashionTips(PlayerFashionType.Clothes) ||
               FashionTips(PlayerFashionType.Wing) ||
               ArtifactSys.CheckHint() ||
               SoulSys.GetInstance().CheckRed();
    }


    //能否提升战星等级
    public static bool PlayerStarTips()
    {
        bool res = false;
        // Returns false without reading player data when the star system's limit is not open.
        if (PubMethod.CheckSysOpen(ELimitSystemType.ELST_WARMING_LIMIT))
        {
            SUserPlayer user_player = game_client_.player_;
            // At StarMaxLevel (25) no hint is computed.
            if (user_player != null && user_player.player_star_level_ < StarMaxLevel)
            {
                // The image index is used as a star image guid, and the next image is the guid one
                // higher.
                int star_image_guid = user_player.player_image_index_;
                SStarImageData cur_image = game_client_.getStarImageDataByGuid(star_image_guid);
                SStarImageData next_image = null;
                //添加战星等级的红点提示
                if (cur_image == null)    //尚未激活
                {
                    // With no current image the star system has not been activated yet, so the
                    // first image, guid 1, is the target.
                    next_image = game_client_.getStarImageDataByGuid(1);
                }
                else
                {
                    next_image = game_client_.getStarImageDataByGuid(star_image_guid + 1);
                }
                // All three requirements must hold. For example, a next image needing 500 coin, 10
                // battle stars and rank 2 lights the dot for a player with 600 coin, 12 field
                // score and rank 2, but not for one with 400 coin. A next guid with no data gives
                // no hint.
                if (next_image != null && next_image.need_coin_ <= game_client_.player_.coin_ &&
                     next_image.need_battle_star_ <= game_client_.player_.player_field_score_ &&
                     next_image.need_officialRank_ <= game_client_.card_bag_.getGameCard(game_client_.getPlayerCardSid()).game_card_.card_official_rank_)
                {
                    res = true;
                }
            }
        }
        return res;
    }

    //是否有需要升级的魂
    public static bool PlayerSoulTips()
    {
        bool res = false;
        if (PubMethod.CheckSysOpen(ELimitSystemType.ELST_SOUL_LIMIT))
        {
            ushort item = (ushort)EldaRaCore.GetIntance().getGlobalVar("GV_WarSoulExpItem");
            int count = EldaRaCore.GetIntance().item_bag_.getItemCount(item);
            int soulexp = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WarSoulExp");
            WarSoulBag bag = EldaRaCore.GetIntance().war_soul_bag_;
            if (bag != null)
            {

            }
        }
        return res;
    }

    //装备时装是否有红点
    public static bool FashionTips(PlayerFashionType type)
    {
        bool res = false;
        // SubSysDic is keyed here by the PlayerFashionType's integer value. A limit is found only
        // when that value matches a PlayerSubState key; otherwise the result stays false.
        ELimitSystemType subSys = ELimitSystemType.ELST_NONE_LIMIT;
        //等级开关
        if (SubSysDic.TryGetValue((int)type, out subSys) && PubMethod.CheckSysOpen(subSys))
        {
            // The slot table is built only when EquipFashionTips is null and is reused on later
            // calls. It reflects the equipment at the time it was built until the field is set
            // back to null.
            if (EquipFashionTips == null)
            {
                int defaultGuid = -1;
                defaultGuid = (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid");
                EquipFashionTips = new Dictionary<int, List<bool>>();
                EquipFashionTips.Add((int)PlayerFashionType.Clothes, new List<bool>());
                EquipFashionTips.Add((int)PlayerFashionType.Wing, new List<bool>());
                // Equip slots are read by 1-based index 1 to 6 and stored at list positions 0 to
                // 5.
                for (int i = 0; i < 6; i++)//行的多少
                {
                    //时装
                    PlayerFashion curFashion = EldaRaCore.GetIntance().Fashion_bag_.getEquipFashionByIndex(i + 1);
                    // True marks a clothes slot that is empty or still holds the default fashion
                    // from GV_DefaultFashionGuid.
                    EquipFashionTips[(int)PlayerFashionType.Clothes].Add(curFashion != null && curFashion.guid_ != defaultGuid ? false : true);
                    //翅膀
                    PlayerWings curWings = EldaRaCore.GetIntance().wings_bag_.getEquipWingByIndex((byte)(i + 1));
                    // A wing slot is flagged only when nothing is equipped in it.
                    EquipFashionTips[(int)PlayerFashionType.Wing].Add(curWings != null ? false : true);
                }
            }

            // Without a player, level 0 is used, so only slots with an open level of 0 or below
            // can light the dot.
            int playerLevel = 0;
            SUserPlayer user_player = EldaRaCore.GetIntance().player_;
            if (user_player != null)
            {
                playerLevel = user_player.player_level_;
            }

            //是否有可装备的
            List<bool> fashions = new List<bool>();
            if (EquipFashionTips.TryGetValue((int)type, out fashions))
            {
                for (int i = 0; i < fashions.Count; i++)
                {
                    // The global variable name is built from the 1-based slot; for example, i = 2
                    // reads GV_FashionOpenLevel3 or GV_WingOpenLevel3.
                    int openLevel = type == PlayerFashionType.Clothes ?
                        (int)EldaRaCore.GetIntance().getGlobalVar("GV_FashionOpenLevel" + (i + 1)) : (int)EldaRaCore.GetIntance().getGlobalVar("GV_WingOpenLevel" + (i + 1));
                    // The first flagged slot whose open level the player has reached sets the
                    // result and ends the scan.
                    if (fashions[i] && playerLevel >= openLevel)
                    {
                        res = true;
                        break;
                    }
                }
            }
        }
        return res;
    }
    //角色是否解锁
    public static bool IsPlayerSysOpen()
    {
        SUserPlayer user = EldaRaCore.GetIntance().player_;
        if (user != null)
        {
            // Returns true as soon as any tab's limit in SubSysDic is open; returns false with no
            // player or when none are open.
            Dictionary<int, ELimitSystemType>.Enumerator etor = SubSysDic.GetEnumerator();
            while (etor.MoveNext())
            {
                ELimitSystemType subSys = etor.Current.Value;
                if (PubMethod.CheckSysOpen(subSys))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
#endregion
