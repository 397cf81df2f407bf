/*
 * Reads a single configuration record: AI HP, the anger cap, the anger gained on a tie, and a list
 * of animation names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SwearingConfigData : LocalDataBase
{
    #region Property

    public int aiHp;
    public int angryMax;
    public int tieAngryAdd;
    public List<string> animations;
    #endregion
    /// <summary>
    /// No id is read. Every column from 3 to the end becomes an animation name after blank
    /// stripping, so a row with 6 columns yields 3 names.
    /// </summary>
    public override void initWithStr( string strData, char splitChar = ',' )
    {
        string[] str = strData.Split( splitChar );
        this.aiHp = getInt( str[0] );
        this.angryMax = getInt( str[1] );
        this.tieAngryAdd = getInt( str[2] );
        this.animations = new List<string>();
        for( int i = 3; i < str.Length; i++ )
        {
            this.animations.Add( TGCommonFunc.RemoveBlankChar(str[i]) );
        }
    }
}

public class SwearingConfigDataMap : ScriptableObject, LocalDataMapBase
{
    public SwearingConfigData data;
    #region 方法

    /// <summary>
    /// Each row after the header replaces data, so the last row wins; with only a header row, data
    /// is left as it was.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; ++i)
        {
            data = new SwearingConfigData();
            data.initWithStr(rows[i], ',');
        }
    }

    #endregion
}
