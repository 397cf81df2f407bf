/*
 * Loads month card rows after the header into datas, replacing what was there. getDataByType
 * returns the first entry whose id equals the given type, or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 月卡表控制
/// </summary>
public class MonthCardConfigDataMap : ScriptableObject, LocalDataMapBase
{
    public List<MonthCardConfigData> datas = new List<MonthCardConfigData>();
	public void SetMapCsv( string[] rows )
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            MonthCardConfigData m = new MonthCardConfigData();
            m.initWithStr( rows[i], ',');

            datas.Add( m );
        }
    }

    public MonthCardConfigData getDataByType(int type)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == type)
            {
                return datas[i];
            }
        }
        return null;
    }
}
