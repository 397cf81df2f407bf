/*
 * Parses effect rows into a list. Each row gives an id, a round count, an HP cost, four on/off
 * flags and a damage factor. The map replaces its list with every row after the header on each
 * load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SwearingAngryData : LocalDataBase
{
    #region Property

    public int lastsRound;
    public int hpHurt;
    public bool forceBlockSkill;
    public bool forceWin;
    public bool needDiscard;
    public bool canUseAllCard;
    public float DoublingFactor;
    #endregion
    /// <summary>
    /// Needs eight columns. Each flag is true only when its column parses to 1, so 0 or 2 give
    /// false. The last column is blank-stripped before it is read as the factor.
    /// </summary>
    public override void initWithStr( string strData, char splitChar = ',' )
    {
        string[] str = strData.Split( splitChar );
        //编号      
        this.id = getInt( str[0] );

        //持续回合数 
        this.lastsRound = getInt( str[1] );
        //扣除当前主人公HP
        this.hpHurt = getInt( str[2] );
        //强制视为使用了抉择技
        this.forceBlockSkill = ( getInt( str[3] ) == 1 );
        //强制获得抉择胜利
        this.forceWin = ( getInt( str[4] ) == 1 );
        //丢弃主人公的手牌   
        this.needDiscard = ( getInt( str[5] ) == 1 );
        //主人公神力用牌没有次数限制
        this.canUseAllCard = ( getInt( str[6] ) == 1 );
        //敌人受到的伤害倍数
        this.DoublingFactor = getFloat(TGCommonFunc.RemoveBlankChar(str[7]) );
    }

}

public class SwearingAngryDataMap : ScriptableObject, LocalDataMapBase
{
    public List<SwearingAngryData> dataList = new List<SwearingAngryData>();
    #region 方法

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            SwearingAngryData m = new SwearingAngryData();
            m.initWithStr(rows[i], ',');

            dataList.Add(m);
        }
    }
    #endregion
}
