/*
 * Parses this card table into a list of SwearingCardData, one entry per row after the header. Each
 * row carries the card's kind, priority and value, the HP and anger effects on both sides, and the
 * action, effect, speech, audio and face names used when it is played. The map clears its list
 * before every load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using static TGEnum;

[Serializable]
public class SwearingCardData : LocalDataBase
{
    #region Property

    public string name;
    public SwearingCardType type;
    public RealSwearingCardType realType;
    public int priority;
    public int value;
    public string valueDescription;
    public int hpHurt;
    public int angryHurt;
    public int hpAdd;
    public int angryAdd;
    public bool autoChangeTheme;
    public string attackActionName;
    public string hitActionName;
    public string attackEffectName;
    public string hitEffectName;
    public float attackEffectPlayTime;
    public float hitEffectPlayTime;
    /// <summary>
    /// In the row, the three attack lines (columns 18 to 20) come before the three hit lines (21 to
    /// 23), not in the interleaved order the fields are declared.
    /// </summary>
    public string attackSay_0;
    public string hitSay_0;
    public string attackSay_1;
    public string hitSay_1;
    public string attackSay_2;
    public string hitSay_2;
    public string beginAudioName;
    public string attAudioName;
    public string hitAudioName;
    public FaceMap.FaceType face;
    #endregion
    /// <summary>
    /// Needs 28 columns. type, realType and face must match enum member names, ignoring case, and
    /// face is blank-stripped first. autoChangeTheme is true only when its column parses to 1.
    /// </summary>
    public override void initWithStr( string strData, char splitChar = ',' )
    {
        string[] str = strData.Split( splitChar );
        //编号     
        this.id = getInt( str[0] );
        //卡牌名字 
        this.name = str[1];
        //卡牌类型   
        this.type = (SwearingCardType)Enum.Parse( typeof( SwearingCardType ), str[2], true );
        // realType is read from its own column, independently of type.
        this.realType = (RealSwearingCardType)Enum.Parse( typeof( RealSwearingCardType ), str[3], true );
        //使用优先级
        this.priority = getInt( str[4] );
        //攻击力/防御力/增益效果持续回合数     
        this.value = getInt( str[5] );
        //攻击力/防御力/增益效果值
        this.valueDescription = str[6];
        //攻击对方时扣除其HP
        this.hpHurt = getInt(  str[7] );
        //攻击对方时增加其怒气
        this.angryHurt = getInt(  str[8] );
        //攻击时增加自己HP
        this.hpAdd = getInt(  str[9] );
        //攻击时增加自己怒气 
        this.angryAdd = getInt( str[10] );
        //攻击后是否需要换位置
        this.autoChangeTheme = ( getInt(  str[11] ) == 1 );
       //攻击角色动作  
        this.attackActionName = str[12];
       //被攻击动作   
        this.hitActionName = str[13];
       //攻击时的特效   
        this.attackEffectName = str[14];
       //受击时的特效  
        this.hitEffectName = str[15];
       //攻击特效的播放时间
        this.attackEffectPlayTime = getFloat( str[16] );
       //受击特效的播放时间
        this.hitEffectPlayTime = getFloat( str[17] );
       //攻击人说的话1
        this.attackSay_0 = str[18];
       //攻击人说的话2
        this.attackSay_1 = str[19];
       //攻击人说的话3
        this.attackSay_2 = str[20];
       //被攻击人说的话1
        this.hitSay_0 = str[21];
       //被攻击人说的话2
        this.hitSay_1 = str[22];
       //被攻击人说的话3
        this.hitSay_2 = str[23];
       //开始语音
        this.beginAudioName = str[24];
       //攻击语音
        this.attAudioName = str[25];
       //受击语音
        this.hitAudioName = str[26];
        //表情
        this.face = (FaceMap.FaceType)Enum.Parse( typeof( FaceMap.FaceType ), TGCommonFunc.RemoveBlankChar( str[27] ), true );
    }

}

public class SwearingCardDataMap : ScriptableObject, LocalDataMapBase
{
    public List<SwearingCardData> dataList = new List<SwearingCardData>();
    #region 方法

    /// <summary>
    /// Enum.Parse throws on an unknown name. That stops the load and leaves dataList holding only
    /// the rows before the failing one, since the list was cleared first.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            SwearingCardData m = new SwearingCardData();
            m.initWithStr(rows[i], ',');

            dataList.Add(m);
        }
    }
    #endregion
}
