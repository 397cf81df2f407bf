/*
 * Parses rows holding a description list, interval points and a dialog id. The rows are stored
 * sorted by ascending id on a ScriptableObject and looked up by exact id or by the next id above a
 * given value. geTintervalPoints relies on the ascending order set at the end of SetMapCsv to
 * return the nearest higher id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MillionaireData : LocalDataBase
{
    public List<string> desList = new List<string>();
    public List<int> intervalPoints = new List<int>();
    public string dialogID = string.Empty;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        // The cleaned cell is written back into datas and then split on '#'. Empty pieces are
        // skipped, so a#b# yields two descriptions.
        datas[1] = TGCommonFunc.RemoveBlankChar(datas[1]);
        if(!string.IsNullOrEmpty(datas[1]))
        {
            string[] descripStrList = TGCommonFunc.RemoveBlankChar(datas[1]).Split('#');
            for(int i = 0; i < descripStrList.Length; ++i)
            {
                if(!string.IsNullOrEmpty(TGCommonFunc.RemoveBlankChar(descripStrList[i])))
                {
                    desList.Add(descripStrList[i]);
                }
            }
        }

        datas[2] = TGCommonFunc.RemoveBlankChar(datas[2]);
        // Points follow the same rule: '#'-separated numbers, with empty pieces skipped.
        if (!string.IsNullOrEmpty(datas[2]))
        {
            string[] pointStrList = TGCommonFunc.RemoveBlankChar(datas[2]).Split('#');
            for (int i = 0; i < pointStrList.Length; ++i)
            {
                if (!string.IsNullOrEmpty(TGCommonFunc.RemoveBlankChar(pointStrList[i])))
                {
                    intervalPoints.Add(getInt(pointStrList[i]));
                }
            }
        }

        // A row with fewer than four columns throws IndexOutOfRangeException here, after both
        // lists are already filled.
        dialogID = TGCommonFunc.RemoveBlankChar(datas[3]);
    }
}

public class MillionaireDataMap : ScriptableObject, LocalDataMapBase
{
    public List<MillionaireData> datas = new List<MillionaireData>();


    #region interface

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            MillionaireData data = new MillionaireData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }

        //排序
        MillionaireData tmp = new MillionaireData(); ;
        // This swap sort puts rows in ascending id order using O(n²) comparisons. Rows with equal
        // ids may not keep file order: ids 2, 2, 1 become 1, then the second 2, then the first.
        for (int i = 0; i < datas.Count; ++i)
        {
            for (int k = i + 1; k < datas.Count; k++)
            {
                if (datas[i].id > datas[k].id)
                {
                    tmp = datas[i];
                    datas[i] = datas[k];
                    datas[k] = tmp;
                }
            }
        }
    }

    /// <summary>
    /// Linear scan that returns null when no row has the id.
    /// </summary>
    public MillionaireData getData(int _id)
    {
        for(int i = 0; i < datas.Count; ++i)
        {
            if(datas[i].id == _id)
            {
                return datas[i];
            }
        }
        return null;
    }

    public MillionaireData geTintervalPoints(int _id)
    {
        // Returns the first row in the sorted list whose id is greater than _id. With ids 100, 200
        // and 300, _id 150 gives the 200 row and _id 300 gives null. _id is reused to hold the
        // index of the row found.
        bool findFlag = false;
        for(int i = 0; i < datas.Count; ++i)
        {
            if(findFlag)
            {
                continue;
            }

            if (datas[i].id > _id)
            {
                if(datas[i].id != 0|| datas[i].id != 10000)
                {
                    _id = i;
                    findFlag = true;
                }
            }

        }
        if(findFlag)
        {
            return datas[_id];
        }
       
        return null;
    }
    #endregion

}
