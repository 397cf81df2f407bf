/*
 * Holds formation slot opening rows loaded from CSV, skips blank rows, and looks up the first row
 * for a given slot id.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationSlotOpenMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<FormationSlotOpenData> _list;

    public FormationSlotOpenMap()
    {
        _list = new List<FormationSlotOpenData>();
    }

    public List<FormationSlotOpenData> GetDataList()
    {
        // Returns the stored list itself, so changes made by the caller affect this map.
        return _list;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            // Blank rows are skipped, and the first row is never read as data.
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                FormationSlotOpenData data = new FormationSlotOpenData();
                data.initWithStr(rows[i]);
                _list.Add(data);
            }
        }
    }
    #endregion

    public FormationSlotOpenData GetDataBySlotId(int slotId)
    {
        FormationSlotOpenData data = null;
        for (int i = 0; i < _list.Count; ++i)
        {
            if (_list[i].slotId == slotId)
            {
                data = _list[i];
                break;
            }
        }
        return data;
    }
}
