/*
 * Holds per-scene model display fields read from CSV. SetMapCsv clears the list and parses every
 * row after the header. GetDataList returns all rows of a scene type in file order, and
 * GetFieldData returns the first row matching both scene type and field id.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using System;

public class ShowModelFieldDataMap : ScriptableObject,LocalDataMapBase
{
    public List<ShowModelFieldData> ShowModelFieldDataList = new List<ShowModelFieldData>();

    public ShowModelFieldDataMap()
    {
    }

    /// <summary>
    /// One shared default instance that GetFieldData hands back when nothing matches, so callers
    /// get a non-null object, but any change to it is seen by every later miss.
    /// </summary>
    public static ShowModelFieldData Empty = new ShowModelFieldData();

    public void SetMapCsv(string[] rows)
    {
        ShowModelFieldDataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            ShowModelFieldData data = new ShowModelFieldData();
            // Rows with fewer than six cells, blank ones included, are logged by initWithStr and
            // still added with default fields.
            data.initWithStr(rows[i], ',');
            ShowModelFieldDataList.Add(data);
        }
    }


    public List<ShowModelFieldData> GetDataList(ESceneType sceneType)
    {
        List<ShowModelFieldData> dataList = new List<ShowModelFieldData>();

        for (int i = 0; i < ShowModelFieldDataList.Count; i++)
        {
            if (ShowModelFieldDataList[i].SceneType == sceneType)
            {
                dataList.Add(ShowModelFieldDataList[i]);
            }
        }

        return dataList;
    }
    public ShowModelFieldData GetFieldData(ESceneType sceneType, int fieldId)
    {
        // A miss is detected by comparing the result with Empty by reference; its SceneType and
        // FieldId hold default values.
        ShowModelFieldData fieldData = Empty;

        for (int i = 0; i < ShowModelFieldDataList.Count; i++)
        {
            if (ShowModelFieldDataList[i].SceneType == sceneType && ShowModelFieldDataList[i].FieldId == fieldId)
            {
                fieldData = ShowModelFieldDataList[i];
                break;
            }
        }
        return fieldData;
    }
}

[Serializable]
public class ShowModelFieldData : LocalDataBase
{
    /// <summary>
    /// 场景类型
    /// </summary>
    public ESceneType SceneType;

    /// <summary>
    /// 场景ID
    /// </summary>
    public int FieldId;

    /// <summary>
    /// 模型资源
    /// </summary>
    public string ModelRes;

    /// <summary>
    /// 显示文本
    /// </summary>
    public string ShowLabelName;

    /// <summary>
    /// 显示图片
    /// </summary>
    public string ShowSpriteName;

    /// <summary>
    /// 图集
    /// </summary>
    public string UseAtlas;


    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        if (atoms.Length > 5)
        {
            // Scene type ignores case; only the sprite and atlas names go through RemoveBlankChar,
            // while model and label are taken as written.
            SceneType = (ESceneType)Enum.Parse(typeof(ESceneType), atoms[0], ignoreCase: true);
            FieldId = getInt(atoms[1]);
            ModelRes = atoms[2];
            ShowLabelName = atoms[3];
            ShowSpriteName = TGCommonFunc.RemoveBlankChar(atoms[4]);
            UseAtlas = TGCommonFunc.RemoveBlankChar(atoms[5]);
        }
        else
        {
            EldaRaCore.LogError("LeadLevelUpConfig有错误行");
        }
    }
}
