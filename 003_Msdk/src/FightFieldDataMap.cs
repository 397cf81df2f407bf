/*
 * Parses the field rows of each chapter into FightFieldData records and keeps them in file order
 * on a ScriptableObject. Each row carries a type, star count, icons, a map position, a dialog path
 * of points and reward triples. FightFieldDataMap filters that list by chapter id and maps a field
 * id to its chapter id.
 */
using static GameClient;
using System.Collections.Generic;
using static TGEnum;
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class FightFieldData : LocalDataBase
{
    public int chapterId;
    public string name;
    public FightFieldType type;
    public int starNum;
    public string atlasPath;
    public string icon;
    public string passIcon;
    public Vector3 postion;
    public List<PlayerReward> items;
    public string unlockFunctionDes;
    public string dialogTips;
    public bool showCircle;
    /// <summary>
    /// 对话框弹出路径点
    /// </summary>
    public Vector3[] path;

    /// <summary>
    /// Needs at least 13 columns. Columns 8 and 12 hold vectors written as x#y#z, and rewards start
    /// at column 13 as triples of type name, id and count.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        chapterId = getInt(datas[1]);
        name = datas[2];
        type = (FightFieldType)getInt(datas[3]);
        starNum = getInt(datas[4]);
        atlasPath = datas[5];
        icon = datas[6];
        passIcon = datas[7];
        string[] postionStr = datas[8].Split('#');
        postion = new Vector3(getFloat(postionStr[0]), getFloat(postionStr[1]), getFloat(postionStr[2]));
        unlockFunctionDes = datas[9];
        dialogTips = datas[10];

        // Only the value 1 turns the circle on; 0 or any other number leaves it off.
        showCircle = getInt(datas[11]) == 1;

        // An empty path cell gives a zero-length array rather than null, so callers can loop over
        // path without a null check.
        if (string.IsNullOrEmpty(datas[12]))
            path = new Vector3[0];
        else
        {
            // Points are separated by '*' and their coordinates by '#', so 1#2#3*4#5#6 yields two
            // points.
            string[] tmpDesTxts_ = datas[12].Split('*');
            path = new Vector3[tmpDesTxts_.Length];
            for (int i = 0; i < tmpDesTxts_.Length; i++)
            {
                string[] desPos = tmpDesTxts_[i].Split('#');
                // Coordinates are parsed with the invariant culture, so a '.' decimal point works
                // under any device locale. A malformed number throws FormatException.
                Vector3 pos = new Vector3(float.Parse(desPos[0], CultureInfo.InvariantCulture), float.Parse(desPos[1], CultureInfo.InvariantCulture), float.Parse(desPos[2], CultureInfo.InvariantCulture));
                path.SetValue(pos, i);
            }
        }

        items = new List<PlayerReward>();
        // Uses the same triple rule as the chapter table: the bound Length - 2 drops an incomplete
        // trailing triple, and an empty type cell skips its slot.
        for (int i = 13; i < datas.Length - 2; i += 3)
        {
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


public class FightFieldDataMap : ScriptableObject, LocalDataMapBase
{
    public List<FightFieldData> dataList = new List<FightFieldData>();

    #region interface

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            FightFieldData data = new FightFieldData();
            data.initWithStr(rows[i], ',');
            dataList.Add(data);
        }

    }
    #endregion

    /// <summary>
    /// 根据章节Id获取章节列表
    /// </summary>
    /// <param name="chapterId"></param>
    /// <returns></returns>
    public List<FightFieldData> getFieldsByChapterId(int chapterId)
    {
        // Matches keep their file order, and an unknown chapter gives an empty list.
        List<FightFieldData> templist = new List<FightFieldData>();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].chapterId == chapterId)
            {
                templist.Add(dataList[i]);
            }
        }
        return templist;
    }

    public int getChapterIdById(int id)
    {
        // Returns -1 when no row has the id; otherwise the first matching row decides the result.
        int chapterid = -1;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == id)
            {
                chapterid = dataList[i].chapterId;
                return chapterid;
            }
        }
        return chapterid;
    }


}
