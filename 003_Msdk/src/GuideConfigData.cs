/*
 * Defines guide steps and a table of them keyed by step Index, which SetMapCsv fills from CSV text
 * and GetGuideStep reads. Unity does not serialize the working map directly, because the
 * ISerializationCallbackReceiver methods move it into and out of the SerializableDictionary base
 * around Unity serialization. m_firstKey remembers the Index of the first loaded row.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class GuideStep
{
    /// <summary>
    /// 步骤索引
    /// </summary>
    public int Index;

    /// <summary>
    /// 引导类型
    /// </summary>
    public EGuideType GuideType;

    /// <summary>
    /// 引导id列表：
    /// 可以有多个，引导区域都可见。
    /// 引导完成，只会发当前引导Id。
    /// </summary>
    public List<string> GuideIdList = new List<string>();

    /// <summary>
    /// 条件：哪个系统完成，引导完毕后置为true，再执行下一个引导。
    /// </summary>
    public ESubSys SysType;

    /// <summary>
    /// 引导完后，是否存储进度
    /// </summary>
    public bool Record;

    /// <summary>
    /// 下个一个索引
    /// </summary>
    public int NextIndex;

    /// <summary>
    /// 参数类型
    /// </summary>
    public GuideParaType ParaType;

    /// <summary>
    /// 参数
    /// </summary>
    public string Para;

    /// <summary>
    /// 门派Ui特殊ID
    /// </summary>
    public int SpecialId;
}

public class GuideConfigData : SerializableDictionary<int, GuideStep>, LocalDataMapBase, UnityEngine.ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<int, GuideStep> m_guideConfigMap;

    /// <summary>
    /// Stays -1 until a row is loaded, and SetMapCsv only sets it while it is still -1.
    /// </summary>
    public int m_firstKey = -1;

    public GuideConfigData()
    {
        m_guideConfigMap = new Dictionary<int, GuideStep>();
    }

    /// <summary>
    /// 通过引导id，获取引导数据
    /// </summary>
    /// <param name="guideId"></param>
    /// <returns></returns>
    public GuideStep GetGuideStep(int guideId)
    {
        // A missing id is logged and yields null, so callers must check the result.
        if (m_guideConfigMap.ContainsKey(guideId))
        {
            return m_guideConfigMap[guideId];
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到引导Id" + guideId);
        }
        return null;
    }

    /// <summary>
    /// Splits on '|' and parses each piece, so "3|7|12" gives [3, 7, 12]. An empty piece, such as
    /// one from an empty string or a trailing '|', makes int.Parse throw.
    /// </summary>
    public List<int> GetIntList(string para)
    {
        List<int> list = new List<int>();
        char sep = '|';
        string[] strArray = para.Split(sep);
        for (int i = 0; i < strArray.Length; i++)
        {
            list.Add(int.Parse(strArray[i]));
        }
        return list;
    }

    public void SetMapCsv(string[] rows)
    {
        char sep = ',';
        char sep2 = '|';
        if (rows.Length > 0)
        {
            m_guideConfigMap.Clear();
            // Row 0 is skipped as a header, and every data row needs at least nine comma-separated
            // columns or indexing throws.
            for (int i = 1; i < rows.Length; i++)
            {
                string[] cols = rows[i].Split(sep);
                GuideStep info = new GuideStep();
                info.Index = int.Parse(TGCommonFunc.RemoveBlankChar(cols[0]));
                info.GuideType = (EGuideType)(int.Parse(TGCommonFunc.RemoveBlankChar(cols[1])));
                string strAry = TGCommonFunc.RemoveBlankChar(cols[2]);
                string[] ids = strAry.Split(sep2);
                for (int j = 0; j < ids.Length; j++)
                {
                    // Empty pieces are dropped, so "a||b" yields ["a", "b"] and a blank column
                    // yields an empty list.
                    if (!string.IsNullOrEmpty(ids[j]))
                    {
                        info.GuideIdList.Add(ids[j]);
                    }
                }
                // The byte cast keeps only the low eight bits, so 257 becomes 1.
                info.SysType = (ESubSys)(byte)(int.Parse(TGCommonFunc.RemoveBlankChar(cols[3])));
                // Any positive number means true, while 0 or a negative number means false.
                info.Record = int.Parse(TGCommonFunc.RemoveBlankChar(cols[4])) > 0;
                info.NextIndex = int.Parse(TGCommonFunc.RemoveBlankChar(cols[5]));
                info.ParaType = (GuideParaType)(int.Parse(TGCommonFunc.RemoveBlankChar(cols[6])));
                info.Para = TGCommonFunc.RemoveBlankChar(cols[7]);
                info.SpecialId = 0;
                string idStr = TGCommonFunc.RemoveBlankChar(cols[8]);
                if (!string.IsNullOrEmpty(idStr))
                {
                    info.SpecialId = int.Parse(TGCommonFunc.RemoveBlankChar(idStr));
                }
                // Dictionary.Add throws on a repeated Index, so each row must have a unique first
                // column.
                m_guideConfigMap.Add(info.Index, info);
                if (m_firstKey == -1)
                {
                    m_firstKey = info.Index;
                }
            }
        }
    }

    #region ISerializationCallbackReceiver

    /// <summary>
    /// The base class's SerializeDictionary receives the map before Unity writes the object, and
    /// OnAfterDeserialize rebuilds the map with DeserializeDictionary.
    /// </summary>
    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_guideConfigMap);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_guideConfigMap);
    }
    #endregion
}
