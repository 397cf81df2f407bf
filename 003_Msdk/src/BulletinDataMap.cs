/*
 * Loads bulletin rows and picks the ones a player may see at a given time. Each BulletinData
 * stores its window as seconds since d_1970. Rows with relative_server_day set are moved by
 * Convert2RealTime onto that day, counted from server open. GetBulletinData runs that conversion
 * on every row, then filters by level, VIP level, time window and character age in days, and sorts
 * the rows that pass by sort.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class BulletinData : LocalDataBase
{
    public string fileName;
    public int sort;
    public int level;
    public int vipLevel;

    public double beginTimeSeconds;
    public double endTimeSeconds;
    
    /// <summary>
    /// 创建角色限制天数
    /// </summary>
    public int limit_create_day;
    
    /// <summary>
    /// 公告相对开服第几天开始
    /// </summary>
    public int relative_server_day;

    public static readonly DateTime d_1970 = Convert.ToDateTime("1970-1-1");

    /// <summary>
    /// An empty start means no lower bound (DateTime.MinValue) and an empty end means no upper
    /// bound (DateTime.MaxValue), stored as negative or very large offsets. A failed TryParse also
    /// sets tempTime to DateTime.MinValue. The last two columns are read only when the row has at
    /// least nine.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] str = strData.Split(splitChar);
        this.id =  getInt(str[0]);
        this.fileName = str[1];
        this.sort = getInt(str[2]);
        this.level = getInt(str[3]);
        this.vipLevel = getInt(str[4]);
        
        DateTime tempTime;
        string timeStr = CheckTimeStr(str[5]); 
        if (string.IsNullOrEmpty(timeStr))
        {
            tempTime = DateTime.MinValue;
        }
        else
        {
            DateTime.TryParse(timeStr, out tempTime);            
        }
        this.beginTimeSeconds = (tempTime - d_1970).TotalSeconds;
       
        timeStr = CheckTimeStr(str[6]); 
        if (string.IsNullOrEmpty(timeStr))
        {
            tempTime = DateTime.MaxValue;
        }
        else
        {
            DateTime.TryParse(timeStr, out tempTime);            
        }
        this.endTimeSeconds = (tempTime - d_1970).TotalSeconds;

        if (str.Length >= 9)
        {
            limit_create_day = getInt(str[7]);
            relative_server_day = getInt(str[8].Trim());
        }
    }

    /// <summary>
    /// Puts the start's time of day onto day relative_server_day, with the server open date as day
    /// 1 (today if no open time is known), and shifts the end by the same amount so the window
    /// keeps its length. With an open at 10:00 on day D, a value of 3 and a start at 08:00, the new
    /// start is 08:00 on D+2. A repeat call changes nothing while the open date stays the same.
    /// </summary>
    public void Convert2RealTime()
    {
        if (relative_server_day > 0)
        {
            DateTime serverLoginTime = DateTime.Now;
            long serverOpenTime = ClientImport.getServerOpenTime(GameClient.game_client_.local_client_id_);
            if (serverOpenTime > 0)
            {
                serverLoginTime = GameClient.getDateTime((double)serverOpenTime);
            }
            DateTime dBeginTime = d_1970.AddSeconds(this.beginTimeSeconds);
            
            DateTime dBeginTimeNew = serverLoginTime.AddDays(relative_server_day-1) - serverLoginTime.TimeOfDay + dBeginTime.TimeOfDay;
            double dTime = (dBeginTimeNew - dBeginTime).TotalSeconds;            
            this.beginTimeSeconds += dTime;
            this.endTimeSeconds += dTime;
        }
    }

    /// <summary>
    /// Rewrites a 24:00:00 time as 23:59:59 so the value stays on the same day before it is parsed.
    /// </summary>
    public string CheckTimeStr(string timeStr)
    {
        if (!string.IsNullOrEmpty(timeStr) && timeStr.Contains("24:00:00"))
        {
            return timeStr.Replace("24:00:00", "23:59:59");
        }

        return timeStr;
    }
}

public class BulletinDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<BulletinData> dataList;

    public BulletinDataMap()
    {
        dataList = new List<BulletinData>();
    }

    public List<BulletinData> GetBulletinData(int level, int vipLevel, DateTime curTime)
    {
        List<BulletinData> bulletinDatas = new List<BulletinData>();

        for (int i = 0; i < dataList.Count; i++)
        {
            dataList[i].Convert2RealTime();

            // Skips entries above the player's level or VIP level; the time window below is
            // inclusive at both ends.
            if (level < dataList[i].level || vipLevel < dataList[i].vipLevel)
                continue;
            double curTimeSeconds = (curTime - BulletinData.d_1970).TotalSeconds;
            if (curTimeSeconds < dataList[i].beginTimeSeconds)
                continue;
            if (curTimeSeconds > dataList[i].endTimeSeconds)
                continue;
            // A limit below 1 turns the character-age check off; with a limit of 3, a character on
            // day 2 is skipped.
            if (dataList[i].limit_create_day >= 1
                && GetPlayerCreateDay() < dataList[i].limit_create_day)
            {
                continue;
            }
            bulletinDatas.Add(dataList[i]);
        }

        if (bulletinDatas.Count > 0)
        {
            // List.Sort is not stable, so entries with equal sort values may come out in any
            // order.
            bulletinDatas.Sort((a, b) =>
            {
                return a.sort.CompareTo(b.sort);
            });
        }

        return bulletinDatas;
    }

    /// <summary>
    /// Counts calendar days between the creation date and the server date, ignoring time of day. A
    /// character created at 23:00 and checked at 01:00 two dates later gives 2. Returns 0 when no
    /// player is loaded.
    /// </summary>
    private double GetPlayerCreateDay()
    {
        double playerCreateDay = 0;

        SUserPlayer sUserPlayer = EldaRaCore.GetIntance().player_;
        if (null != sUserPlayer)
        {
            DateTime playerCreateDateTime = GameClient.getDateTime((double)sUserPlayer.create_time_);
            DateTime serverLoginDateTime = GameClient.server_time;
            playerCreateDay = (serverLoginDateTime - serverLoginDateTime.TimeOfDay - (playerCreateDateTime - playerCreateDateTime.TimeOfDay)).TotalDays;
        }
        return playerCreateDay;
    }


    public void SetMapCsv(string[] rows)
    {

        // Skips the header and blank rows, and appends to dataList without clearing it.
        for (int i = 1; i < rows.Length; ++i)
        {
            if(!string.IsNullOrEmpty(rows[i].Trim()))
            {
                BulletinData m = new BulletinData();
                m.initWithStr(rows[i], ',');
                dataList.Add(m);    
            }
        }
    }
}
