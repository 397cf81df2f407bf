/*
 * Builds a read-only snapshot of one family for display, from the server's info pack, its activity
 * pack and the member counts per rank that the caller supplies. The constructor first copies
 * identity fields and decodes the notice. It then asks the game client for the member caps that
 * apply at the family's level. Only when a level table row exists does it go on to fill building
 * levels, assets, salary, daily cost and join limits. Any early return leaves the remaining fields
 * at null or 0.
 */
using UnityEngine;
using ProtoBuf;



namespace Family.FamilySysChamber
{
    public class FamilyInfoData
    {
        /// <summary>
        /// 军团id
        /// </summary>
        public readonly long m_guide;

        /// <summary>
        /// 军团名字
        /// </summary>
        public readonly string m_familyName;

        /// <summary>
        /// 军团标志图集
        /// </summary>
        public readonly string m_badgeAtlas;

        /// <summary>
        /// //军团标志图子
        /// </summary>
        public readonly string m_badge;

        /// <summary>
        /// 军团等级
        /// </summary>
        public readonly int m_level;

        /// <summary>
        /// 军团长
        /// </summary>
        public readonly string m_leader;

        /// <summary>
        /// 当前列表数
        /// </summary>
        public readonly int m_curNum;

        /// <summary>
        /// 最大列表数
        /// </summary>
        public readonly int m_totalNum;

        /// <summary>
        /// 当前副帮数
        /// </summary>
        public readonly int m_alterLeaderNum;

        /// <summary>
        /// 最大副帮数
        /// </summary>
        public readonly int m_alterLeaderTotal;

        /// <summary>
        /// 当前长老数
        /// </summary>
        public readonly int m_elderNum;

        /// <summary>
        /// 最大长老数
        /// </summary>
        public readonly int m_elderTotal;

        /// <summary>
        /// 当前精英数
        /// </summary>
        public readonly int m_eliteNum;

        /// <summary>
        /// 最大精英数
        /// </summary>
        public readonly int m_eliteTotal;

        /// <summary>
        /// 公告
        /// </summary>
        public readonly string m_notice;


        /// <summary>
        /// 主厅等级
        /// </summary>
        public readonly string m_mainLevel;


        /// <summary>
        /// 商店等级
        /// </summary>
        public readonly string m_shopLevel;

        /// <summary>
        /// 铜
        /// </summary>
        public readonly string m_coin;

        /// <summary>
        /// 金
        /// </summary>
        public readonly string m_money;


        /// <summary>
        /// 虎符
        /// </summary>
        public readonly string m_hufu;

        /// <summary>
        /// 每日开销
        /// </summary>
        public readonly string m_cost;

        /// <summary>
        /// 每月俸禄
        /// </summary>
        public readonly string m_bonus;

        /// <summary>
        /// 权限类型 1等级 2vip
        /// </summary>
        public readonly int m_limitType;

        /// <summary>
        /// 权限值
        /// </summary>
        public readonly int m_limitLev;

        /// <summary>
        /// 初始化数据
        /// </summary>
        public FamilyInfoData(GameClient.SFamily_FamilyInfo_Pack info,GameClient.SFamily_Active active,int assistNum,int elderNum,int eliteNum)
        {
            // Without an info pack the constructor logs and returns, so every field keeps its
            // default of 0 or null.
            if (info == null)
            {
                EldaRaCore.LogError("SFamily_FamilyInfo_Pack is null!!");
                return;
            }

            //数据
            m_guide = info.family_id_;
            m_familyName = info.family_name_;
            m_level = info.lev_;
            m_curNum = info.member_num_;

            // The notice arrives packed, so each "<br>" is turned back into a space for display.
            m_notice = FamilyChamberPredefine.StringPackageFunc(false,info.notice_);

            m_leader = info.leader_name_;
            //最大数 
            m_totalNum = GameClient.game_client_.getFamilyMaxMemberNum(info.lev_);
            m_alterLeaderTotal = GameClient.game_client_.getFamilyRankMemberNum(info.lev_, (int)MemberLevel.RankAssist);
            m_elderTotal = GameClient.game_client_.getFamilyRankMemberNum(info.lev_, (int)MemberLevel.RankElder);
            m_eliteTotal = GameClient.game_client_.getFamilyRankMemberNum(info.lev_, (int)MemberLevel.RankElite);
            m_alterLeaderNum = assistNum;
            m_elderNum = elderNum;
            m_eliteNum = eliteNum;

            //每日开销
            GameClient.FamilyTableCell t_cell = GameClient.game_client_.getFamilyTableCell(info.lev_);
            // With no table row for this level the constructor stops here. The counts and caps are
            // already set, but building levels, assets, salary, daily cost and limits stay null or
            // 0.
            if (t_cell == null)
            {
                return;
            }

            //领地
            m_shopLevel = active.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def._Family_Build_Shop).ToString();

            //主厅
            m_mainLevel = active.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def._Family_Build_Main).ToString();

            //财产
            m_coin = active.coin_.ToString();
            // m_money is always set to the text "0" and is not read from either pack.
            m_money = "0";
            m_hufu = active.stone_.ToString();

            //俸禄
            m_bonus = GameClient.game_client_.family_player_active_.salary_.ToString();

            //每日开销
            m_cost = t_cell.dailyCost_.ToString();

            //权限
            m_limitType = active.family_limit_type;
            m_limitLev = active.family_limit_value;
        }

    }
}
