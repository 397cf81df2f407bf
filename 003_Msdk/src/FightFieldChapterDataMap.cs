/*
 * Parses field-map chapter rows into FightFieldChapterData records and stores them in file order
 * on a ScriptableObject. Each record holds a scene position, unlock rules, letter texts and reward
 * items. The map's getters search that list linearly: by map id they return every match, by
 * chapter id the first match, and by position they check bounds first. A miss gives an empty list
 * or null, not an exception.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class FightFieldChapterData : LocalDataBase
{
    public string name;
    public int mapId;
    public string model;
    public Vector3 postion;
    public string path;
    public string glowEffect;
    public string background;
    public int unlockLevel;
    public int unlockChapterId;
    public int letterShowFieldId;
    public int letterEndFieldId;
    public string letterTitleImg;
    public string letterBgImg;
    public string letterContent;
    public string letterTitle;
    public string letterSender;
    public string letterButtonTitle;
    public List<PlayerReward> items;



    /// <summary>
    /// Needs at least 18 columns. The position column holds x#y#z, and the columns from 18 on form
    /// triples of reward type name, id and count.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        name = datas[1];
        mapId = getInt(datas[2]);
        model = datas[3];
        string[] postionStr = datas[4].Split('#');
        postion = new Vector3(getFloat(postionStr[0]), getFloat(postionStr[1]), getFloat(postionStr[2]));
        path = datas[5];
        glowEffect = datas[6];
        background = datas[7];
        unlockLevel = getInt(datas[8]);
        unlockChapterId = getInt(datas[9]);
        letterShowFieldId = getInt(datas[10]);
        letterEndFieldId = getInt(datas[11]);
        letterTitleImg = datas[12];
        letterBgImg = datas[13];
        // Column 14 is the letter title and column 15 its content, the reverse of the field
        // declaration order.
        letterTitle = datas[14];
        letterContent = datas[15];
        letterSender = datas[16];
        letterButtonTitle = datas[17];
        items = new List<PlayerReward>();
        // The bound Length - 2 stops before a partial triple. With 24 columns i takes 18 and 21;
        // with 23 columns it takes only 18, and the two trailing cells are ignored.
        for (int i = 18; i < datas.Length - 2; i += 3)
        {
            // An empty type cell skips its whole triple, so a row can leave reward slots blank.
            if (String.IsNullOrEmpty(datas[i]))
            {
                continue;
            }
            PlayerReward temp_ = new PlayerReward();
            temp_.reward_type_ = (byte)(int)Enum.Parse(typeof(ERewardType), datas[i], true);
            temp_.reward_id_ = getInt(datas[i + 1]);
            temp_.reward_count_ = getInt(datas[i + 2]);
            items.Add(temp_);
        }

    }


}


public class FightFieldChapterDataMap : ScriptableObject, LocalDataMapBase
{
    public List<FightFieldChapterData> dataList = new List<FightFieldChapterData>();


    #region interface

    public void SetMapCsv(string[] rows)
    {
        // The list is cleared first so a reload replaces it; rows[0] is never parsed.
        dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            FightFieldChapterData data = new FightFieldChapterData();
            data.initWithStr(rows[i], ',');
            dataList.Add(data);
        }

    }
    #endregion

    /// <summary>
    /// 根据地图Id获取章节列表
    /// </summary>
    /// <param name="mapId"></param>
    /// <returns></returns>
    public List<FightFieldChapterData> getChaptersByMapId(int mapId)
    {
        // Matches keep their file order, and an unknown map id gives an empty list.
        List<FightFieldChapterData> templist = new List<FightFieldChapterData>();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].mapId == mapId)
            {
                templist.Add(dataList[i]);
            }
        }
        return templist;

    }
    /// <summary>
    /// 根据章节id获取章节数据
    /// </summary>
    public FightFieldChapterData getChapterById(int chapterId)
    {
        // Ids are not checked for uniqueness; the first row with the id wins.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == chapterId)
            {
                return dataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根据索引获取章节数据
    /// </summary>
    public FightFieldChapterData getChapterByIndex(int index)
    {
        // A negative or too-large index returns null instead of throwing.
        if (index >= 0 && dataList.Count > index)
        {
            return dataList[index];
        }
        return null;
    }


}
