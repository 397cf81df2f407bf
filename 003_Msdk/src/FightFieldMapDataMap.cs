/*
 * Parses field-map rows into a list on a ScriptableObject; each row gives a map model, its type,
 * horizontal edges, a height, and a camera position and rotation. The two getters scan the list
 * and return the first row that matches a type or an id, or null when none does.
 */
using static GameClient;
using System.Collections.Generic;
using static TGEnum;
using UnityEngine;
using System;

[System.Serializable]
public class FightFieldMapData : LocalDataBase
{
    public string mapModel;
    public FightFieldMapType type;
    public float leftEdge;
    public float rightEdge;
	public float height;
	public Vector3 carmeraPos;
    public Vector3 carmeraRotation;

    /// <summary>
    /// Column order is id, type number, model, left edge, right edge, height, camera position,
    /// camera rotation, so the type is read before the model. Both vectors are written x#y#z, and a
    /// missing component throws IndexOutOfRangeException.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        type = (FightFieldMapType)getInt(datas[1]);
        mapModel = datas[2];
        leftEdge = getFloat(datas[3]);
        rightEdge = getFloat(datas[4]);
		height = getFloat (datas [5]);
		string[] carmeraPosStr = datas[6].Split('#');
		carmeraPos = new Vector3(getFloat(carmeraPosStr[0]), getFloat(carmeraPosStr[1]), getFloat(carmeraPosStr[2]));
        string[] carmeraRotationStr = datas[7].Split('#');
        carmeraRotation = new Vector3(getFloat(carmeraRotationStr[0]), getFloat(carmeraRotationStr[1]), getFloat(carmeraRotationStr[2]));
    }

}


public class FightFieldMapDataMap : ScriptableObject, LocalDataMapBase
{
    public List<FightFieldMapData> dataList = new List<FightFieldMapData>();

    public void SetMapCsv(string[] rows)
    {
        // The list is cleared first so a reload replaces it; rows[0] is never parsed.
        dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            FightFieldMapData data = new FightFieldMapData();
            data.initWithStr(rows[i], ',');
            dataList.Add(data);
        }

    }

    /// <summary>
    /// 根据地图类型获取
    /// </summary>
    public FightFieldMapData getMapDataByType(FightFieldMapType type)
    {
        // Several rows may share a type, but only the first of them can be returned here.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].type == type)
            {
                return dataList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 根据ＩＤ获取地图数据
    /// </summary>
    public FightFieldMapData getMapDataByID(int mapId)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == mapId)
            {
                return dataList[i];
            }
        }
        return null;
    }
}
