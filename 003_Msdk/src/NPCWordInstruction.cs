/*
 * Maps NPC keys from a CSV to instruction text and hands the dictionary to the
 * SerializableDictionary base for saving and loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCWordInstruction : SerializableDictionary<string, string>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [System.NonSerialized]
    public Dictionary<string, string> m_npcInstructionDic = new Dictionary<string, string>();

    public void SetMapCsv(string[] rows)
    {
        m_npcInstructionDic.Clear();
        char splitChar = Cst.CSV_SPLIT;

        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            // Each row needs a second column, and any '#' in that column becomes a line break.
            string[] strs = rows[i].Split(splitChar);
            // A repeated key makes Add throw. An empty first column is only logged, with its row
            // index.
            if (!string.IsNullOrEmpty(strs[0]))
                m_npcInstructionDic.Add(strs[0], strs[1].Replace("#", "\n"));
            else
            {
                EldaRaCore.LogError("Debug  : 空行" + i);
            }
        }
    }

    #region 序列化与反序列化

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_npcInstructionDic);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_npcInstructionDic);
    }

    #endregion


}
