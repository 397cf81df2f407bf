/*
 * Loads badge rows into a dictionary keyed by id and serves lookups by id or as a list. Unity does
 * not serialize a Dictionary field, so the ISerializationCallbackReceiver hooks pass m_datas
 * through the base SerializableDictionary methods when the object is saved and loaded. Until
 * SetMapCsv or OnAfterDeserialize has filled m_datas, it is null and both getters throw
 * NullReferenceException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FamilySysBadgeDatas : SerializableDictionary<int, EVDEFEN.Data.FamilySysBadgeData>,LocalDataMapBase,ISerializationCallbackReceiver
    {
        private Dictionary<int, EVDEFEN.Data.FamilySysBadgeData> m_datas = null;


        public void SetMapCsv(string[] rows)
        {
            // Each call replaces the old dictionary with a new one. A repeated id makes
            // Dictionary.Add throw ArgumentException, which stops the load partway.
            m_datas = new Dictionary<int, EVDEFEN.Data.FamilySysBadgeData>();
            for (int i = 1; i < rows.Length; i++)
            {
                EVDEFEN.Data.FamilySysBadgeData data = new EVDEFEN.Data.FamilySysBadgeData();
                data.initWithStr(rows[i], ',');
                m_datas.Add(data.id, data);
            }
        }

        public EVDEFEN.Data.FamilySysBadgeData GetFamilySysBadgeData(int id)
        {
            if (m_datas.ContainsKey(id))
            {
                return m_datas[id];
            }

            return null;
        }

        /// <summary>
        /// 返回徽章信息
        /// </summary>
        public List<EVDEFEN.Data.FamilySysBadgeData> GetBadgeDataList()
        {
            // Returns a new list in the dictionary's enumeration order, which is not defined to
            // match file order.
            List<EVDEFEN.Data.FamilySysBadgeData> data = new List<EVDEFEN.Data.FamilySysBadgeData>();

            Dictionary<int, EVDEFEN.Data.FamilySysBadgeData>.Enumerator it = m_datas.GetEnumerator();
            while (it.MoveNext())
            {
                data.Add(it.Current.Value);
            }

            return data;
        }

        public void OnBeforeSerialize()
        {
            SerializeDictionary(m_datas);
        }

        public void OnAfterDeserialize()
        {
            DeserializeDictionary(ref m_datas);
        }
 
    }
