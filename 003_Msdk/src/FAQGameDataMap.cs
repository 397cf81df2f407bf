/*
 * Parses quiz rows into FAQGameData. Each row holds an id, the right answer's id, a run of
 * question and answer strings, and a time in the last field. The ScriptableObject map keeps the
 * rows after the header, finds one by id, and gives an id range that assumes consecutive ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class FAQGameData : LocalDataBase
{
    public int rightAnswerID;
    public int subTime;
    public List<string> quesAndAnswerList;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        subTime = getInt(strings[strings.Length - 1]);
        rightAnswerID = getInt(strings[1]);
        quesAndAnswerList = new List<string>();
        // For example, "7,2,Q,A1,A2,15" gives rightAnswerID 2, the strings "Q", "A1" and "A2", and
        // a subTime of 15.
        for (int i = 2; i < strings.Length - 1; i++)
        {
            quesAndAnswerList.Add(strings[i]);
        }
    }
}

public class FAQGameDataMap : ScriptableObject, LocalDataMapBase
{
    public List<FAQGameData> FAQGameDatas = new List<FAQGameData>();

    public void SetMapCsv(string[] rows)
    {
        FAQGameDatas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            FAQGameData data = new FAQGameData();
            data.initWithStr(rows[i], ',');
            FAQGameDatas.Add(data);
        }
    }

    public FAQGameData GetDataById(int _id)
    {
        for (int i = 0; i < FAQGameDatas.Count; i++)
        {
            if (FAQGameDatas[i].id == _id)
            {
                return FAQGameDatas[i];
            }
        }
        return null;
    }

    public int FirstId
    {
        get { return FAQGameDatas[0].id; }
    }

    public int LastId
    {
        // For example, 4 rows starting at id 1 give a LastId of 4. Both range properties throw on
        // an empty list.
        get { return FAQGameDatas.Count+ FAQGameDatas[0].id-1; }
    }
}
