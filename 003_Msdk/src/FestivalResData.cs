/*
 * Parses one festival resource row: a key-value pair that is valid from a begin time to an end
 * time, both stored as seconds from BulletinData.d_1970.
 */
using UnityEngine;
using System;

[Serializable]
public class FestivalResData : LocalDataBase
{
    public double beginTimeSeconds;
    public double endTimeSeconds;
    public string key;
    public string value;

    public FestivalResData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] infos = strData.Split(splitChar);

        DateTime beginTime = new DateTime();
        // DateTime.TryParse uses the current culture. An unparsable time becomes
        // DateTime.MinValue, so two bad columns give equal begin and end values.
        if (!DateTime.TryParse(infos[0], out beginTime))
        {
            beginTime = DateTime.MinValue;
        }
        beginTimeSeconds = (beginTime - BulletinData.d_1970).TotalSeconds;

        DateTime endTime;
        if (!DateTime.TryParse(infos[1], out endTime))
        {
            endTime = DateTime.MinValue;
        }
        endTimeSeconds = (endTime - BulletinData.d_1970).TotalSeconds;

        key = infos[2];
        value = infos[3].Trim();
    }
}
