/*
 * Parses rows that pair an id with a list of op strings and a list of model numbers. The records
 * are stored on a ScriptableObject and looked up by id with a linear scan that returns the first
 * match or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;



[System.Serializable]
public class LuaModelData : LocalDataBase
{
    /// <summary>
    /// Both lists start empty when the object is built, and initWithStr appends to them.
    /// </summary>
    public List<string> opList = new List<string>();
    public List<int>  lua_modelList = new List<int>();

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        // Column 1 holds '|'-separated ops. A piece is dropped when it is empty after
        // TGCommonFunc.RemoveBlankChar, but the pieces kept are added as written, without that
        // stripping.
        string[] ops = datas[1].Split('|');
        
        for(int i = 0 ; i < ops.Length; ++i)
        {   
            if(string.IsNullOrEmpty(TGCommonFunc.RemoveBlankChar(ops[i])))
                continue;

            opList.Add(ops[i]);
        }

        int m = 0;
        // Every column from 2 on is a model number, and values that come out as 0 are left out, so
        // 0 cannot be stored as a model.
        for (int i = 2; i < datas.Length; ++i)
        {
            m = getInt(TGCommonFunc.RemoveBlankChar(datas[i]));
            
            if(m != 0)
                lua_modelList.Add(m);
            

        }

    }

}

public class LuaModelMap : ScriptableObject,LocalDataMapBase
{
    public List<LuaModelData> datas = new List<LuaModelData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            LuaModelData data = new LuaModelData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }
    public LuaModelData getDataById(int _id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == _id)
            {
                return datas[i];
            }
        }
        return null;

    }
}
