/*
 * Loads description rows, each with an id, a toggle name, '|'-separated description lines and an
 * icon name, and finds them by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SwearingDescriptionData : LocalDataBase
{
    #region Property
    public List<string> descriptions;
    public string iconName;
    public string toggleName;
    #endregion
    /// <summary>
    /// Needs four columns. An empty description cell still gives one empty string, because Split
    /// returns a single empty element; only the icon is blank-stripped.
    /// </summary>
    public override void initWithStr( string strData, char splitChar = ',' )
    {
        string[] str = strData.Split( splitChar );
        //编号  
        this.id = getInt( str[0] );
        //toggle名   
        this.toggleName = str[1];
        string[] des = str[2].Split( '|' );

        this.descriptions = new List<string>();
        for( int i = 0; i < des.Length; i++ )
        {
            this.descriptions.Add( des[i] );
        }
        //icon
        this.iconName = TGCommonFunc.RemoveBlankChar( str[3] );
    }

}

public class SwearingDescriptionDataMap : ScriptableObject, LocalDataMapBase
{
    public List<SwearingDescriptionData> dataList = new List<SwearingDescriptionData>();
    #region 方法

    /// <summary>
    /// Clears dataList and parses every row after the header.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            SwearingDescriptionData m = new SwearingDescriptionData();
            m.initWithStr(rows[i], ',');

            dataList.Add(m);
        }
    }

    /// <summary>
    /// Returns the first row with a matching id, or null.
    /// </summary>
    public SwearingDescriptionData getData(int _id)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if( dataList[i].id == _id )
            {
                return dataList[i];
            }
        }

        return null;
    }

    #endregion
}
