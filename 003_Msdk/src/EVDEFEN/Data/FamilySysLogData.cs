/*
 * Parses one delimited row into a handle type and its ordered list of log entries.
 * FamilySysLogInfo holds one entry: a code, a display type and its text. FamilySysLogData keeps
 * the row's id, its handle type and those entries, and is filled by calling initWithStr on a new
 * instance.
 */
using System;
using System.Collections.Generic;
using EVDEFEN.Data;
using UnityEngine;

namespace EVDEFEN.Data
{
    [Serializable]
    public class FamilySysLogInfo
    {
        public int m_ret;
        public FamilyLogType m_type;
        public string m_content;

        public FamilySysLogInfo(int ret, FamilyLogType type, string content)
        {
            m_ret = ret;
            m_type = type;
            m_content = content;
        }
    }

    [Serializable]
    public class FamilySysLogData : LocalDataBase
    {
        public FamilyHandleType m_handleType;
        public List<FamilySysLogInfo> m_logList;

        public FamilySysLogData()
        {
        }

        public override void initWithStr(string strData, char splitChar = ',')
        {
            string[] strlist = strData.Split(splitChar);
            id = getInt(strlist[0]);
            m_handleType = (FamilyHandleType) getInt(strlist[1]);
            //count
            int count = (strlist.Length - 2) / 3;
            m_logList = new List<FamilySysLogInfo>();
            int ret = 0;
            FamilyLogType type = FamilyLogType.FlashDialog;
            string content = String.Empty;
            for (int index = 1; index <= count; ++index)
            {
                // Entry k uses fields 3k-1, 3k and 3k+1, so entry 1 is fields 2 to 4; the first
                // triplet with any empty field ends parsing, and every later entry is dropped.
                if (string.IsNullOrEmpty(strlist[index * 3 - 1]) || string.IsNullOrEmpty(strlist[index * 3]) || string.IsNullOrEmpty(strlist[index * 3 + 1]))
                {
                    break;
                }
                ret = getInt(strlist[index * 3 - 1]);
                type = (FamilyLogType) getInt(strlist[index * 3]);
                content = strlist[index * 3 + 1];
                FamilySysLogInfo logInfo = new FamilySysLogInfo(ret, type, content);
                m_logList.Add(logInfo);
            }
        }
    }
};
