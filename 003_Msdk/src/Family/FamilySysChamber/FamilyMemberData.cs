/*
 * Turns a server member pack into member data ready for display: the name, formatted login, join
 * and apply texts, contribution counts, rank name and avatar key, plus the raw timestamps. The
 * constructor passes the server timestamps to three private formatters, which convert them through
 * GameClient.getDateTime. FamilyMemberFuncData pairs a label with a delegate so that a list of
 * member actions can be built.
 */
using UnityEngine;
using System;
using ProtoBuf;

namespace Family.FamilySysChamber
{
    /// <summary>
    /// 军团成员
    /// </summary>
    public class FamilyMemberData
    {
        /// <summary>
        /// 每天信息
        /// </summary>
        private const int m_constInfo = 1;

        /// <summary>
        /// 成员数据
        /// </summary>
        public readonly string m_memberName;
        public readonly int m_memberLevel;
        public readonly string m_post;
        public readonly long m_familyID;
        public readonly long m_playerID;
        public readonly string m_lastLogin;
        public readonly string m_enterTime;
        public readonly string m_applyTime;
        public readonly string m_applyTimeStr;
        public readonly bool m_onLine;
        public readonly MemberLevel m_rank;
        public readonly string m_head;

        /// <summary>
        /// (当前军贡)
        /// </summary>
        public readonly int m_now;

        /// <summary>
        /// (本周军贡累计)
        /// </summary>
        public readonly int m_week;

        /// <summary>
        /// (历史军贡累计)
        /// </summary>
        public readonly int m_histroy;

        /// <summary>
        /// vip
        /// </summary>
        public readonly int m_vip;

        /// <summary>
        /// 入帮时间
        /// </summary>
        public readonly long m_joinTime;

        public readonly long m_lastLoginTime;

        public readonly int m_head_id;


        public FamilyMemberData(GameClient.SFamilyPlayer_Pack player)
        {
            m_memberName = player.name_;
            m_familyID = player.family_id_;
            m_playerID = player.player_id_;
            // Only an online_ value of 1 counts as online; any other value is formatted as an
            // offline login time.
            m_lastLogin = GetLastLoginInfo(player.lastLogin_, player.online_ == 1);
            //入帮时间
            m_enterTime = GetEnterFamilyTime(player.joinTime_);

            // m_applyTime is formatted from lastLogin_ and m_applyTimeStr from joinTime_. The
            // apply row in the list displays m_applyTimeStr.
            m_applyTime = GetApplyFamilyTime(player.lastLogin_);
            m_applyTimeStr = GetApplyFamilyTime(player.joinTime_);

            m_onLine = player.online_ == 1;
            //军贡
            m_now = (int)player.family_contrib_;
            // m_week is read from the daily field and m_histroy from the history field.
            m_week = (int)player.family_contrib_daily_;
            m_histroy = (int)player.family_contrib_history_;

            m_vip = player.vip_;
            //军团职务
            FamilySysRankLimitData t_limit = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(player.rank_);
            // The rank is looked up in the local rank table. If no entry exists, the post becomes
            // "无军团" and the rank becomes NoFamily, whatever raw rank_ was sent.
            if (t_limit != null)
            {
                m_post = t_limit.m_rankName;
                m_rank = (MemberLevel)player.rank_;
            }
            else
            {
                m_post = "无军团";
                m_rank = MemberLevel.NoFamily;
            }
            //头像
            m_head = string.Format("protagonist{0}", player.prof_.ToString());

            //等级
            m_memberLevel = player.lev_;

            //入帮时间
            m_joinTime = player.joinTime_;
            //上线时间
            m_lastLoginTime = player.lastLogin_;
            //自定义头像
            m_head_id = player.head_id_;
        }

        /// <summary>
        /// 上线信息
        /// </summary>
        private string GetLastLoginInfo(long lastLogin, bool onLine)
        {
            // An online player always shows "在线" and no time is computed.
            if(onLine)
            {
                return "在线";
            }

            string t_pathStr = string.Empty;
            string t_str1 = string.Empty;
            string t_str2 = string.Empty;

            DateTime t_time = GameClient.getDateTime(lastLogin);
            // A login within the last 24 hours of server time shows as hour and minute, for
            // example "09:05"; an older one shows as month and day, for example "03-07". A
            // timestamp later than server time gives negative hours, so it also takes the hour and
            // minute branch.
            if ((GameClient.server_time - t_time).TotalHours <= 24)
            {
                t_pathStr = "{0}:{1}";
                t_str1 = t_time.Hour.ToString("00");
                t_str2 = t_time.Minute.ToString("00");
            }
            else
            {
                t_pathStr = "{0}-{1}";
                t_str1 = t_time.Month.ToString("00");
                t_str2 = t_time.Day.ToString("00");
            }

            // The placeholders are filled with Replace rather than string.Format. The result is
            // the same two zero-padded numbers joined by ":" or "-".
            t_pathStr = t_pathStr.Replace("{0}", t_str1);
            t_pathStr = t_pathStr.Replace("{1}", t_str2);

            return t_pathStr;
        }


        /// <summary>
        /// 入帮过程
        /// </summary>
        private string GetEnterFamilyTime(long lastEnter)
        {
            DateTime t_time = GameClient.getDateTime(lastEnter);
            string t_yearStr = t_time.Year.ToString();
            // Only the last two digits of the year are kept. Month 3 and day 7 therefore give the
            // two-digit year followed by "-03-07 入帮".
            t_yearStr = t_yearStr.Substring(t_yearStr.Length - 2, 2);

            return string.Format("{0}-{1}-{2} 入帮", t_yearStr, t_time.Month.ToString("00"), t_time.Day.ToString("00"));
        }

        private string GetApplyFamilyTime(long applyTime)
        {
            DateTime t_time = GameClient.getDateTime(applyTime);
            string t_yearStr = t_time.Year.ToString();
            t_yearStr = t_yearStr.Substring(t_yearStr.Length - 2, 2);

            // Same year, month and day format as the join text, but without the "入帮" suffix.
            return string.Format("{0}-{1}-{2}", t_yearStr, t_time.Month.ToString("00"), t_time.Day.ToString("00"));
        }
    }


    /// <summary>
    /// 成员功能数据
    /// </summary>
    public class FamilyMemberFuncData
    {
        /// <summary>
        /// 功能名
        /// </summary>
        public readonly string m_funcName;
        /// <summary>
        /// 功能方法
        /// </summary>
        public readonly FamilyMemberFuncDelegate m_delegate;

        /// <summary>
        /// funcInfo becomes the displayed label and funcName becomes the delegate that is invoked.
        /// </summary>
        public FamilyMemberFuncData(string funcInfo, FamilyMemberFuncDelegate funcName)
        {
            m_funcName = funcInfo;
            m_delegate = funcName;
        }
    }
}
