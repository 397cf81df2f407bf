/*
 * Maps resource paths to ResourceType values read from CSV and keeps the map across Unity
 * serialization through the base class's key and value lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;


public class ResourcePathStore : SerializableDictionary<string, ResourceType>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized] public Dictionary<string, ResourceType> m_resourcePathList;

    public ResourcePathStore()
    {
        m_resourcePathList = new Dictionary<string, ResourceType>();
    }

    public void SetMapCsv(string[] rows)
    {
        m_resourcePathList.Clear();
        char splitChar = ',';
        // Starts at row 0, so there is no header row; entries are rebuilt from scratch after the
        // Clear above.
        for (int i = 0; i < rows.Length; i++)
        {
            int resourceType = 0;
            string[] atoms = rows[i].Split(splitChar);
            // A row counts only when its second cell parses to an integer below 14; others are
            // logged and skipped, while a repeated path throws from Add.
            if (atoms.Length > 1 && Int32.TryParse(atoms[1], out resourceType) && resourceType < 14)
            {
                m_resourcePathList.Add(atoms[0], (ResourceType)(byte)resourceType);
            }
            else    //不存在类型或类型出错
            {
                Debug.Log("atoms[1]:  " + (atoms.Length > 1 ? atoms[1] : rows[i]));
            }

        }
    }

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_resourcePathList);
    }
    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_resourcePathList);
    }
}
