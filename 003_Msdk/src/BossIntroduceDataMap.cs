/*
 * Loads per-scene boss introduction rows into a list and looks them up by scene id. Each row gives
 * the scene, the animation and idle names, the boss name and description, the quality, card ids,
 * and '|'-separated scale and position vectors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class BossIntroduceData : LocalDataBase
{
    public int sceneId;
    public string resName;
    public string idleName;
    public string bossName;
    public string desc;
    public EQualityLevel quality;
    public List<int> cards;
    public Vector3 bossScale;
    public Vector3 bossPos;

    /// <summary>
    /// Needs nine columns. quality is matched case-insensitively against EQualityLevel names.
    /// </summary>
    public override void initWithStr( string strData, char splitChar = ',' )
    {
        string[] str = strData.Split( splitChar );
        //是哪个场景
        this.sceneId =  int.Parse(str[0]) ;
        //动画的名字
        this.resName =  str[1];
        //待机动画的名字
        this.idleName =  str[2];
        //boss名字
        this.bossName =  str[3];
        //boss 描述
        this.desc =  str[4];
        //品质
        this.quality = (EQualityLevel)Enum.Parse( typeof( EQualityLevel ), str[5], true );
        //卡牌
        this.cards = new List<int>();
        string[] cardIds = str[6].Split( '|' );
        for (int i = 0; i < cardIds.Length; i++)
        {
            this.cards.Add( getInt(cardIds[i]) );
        }
        //boss放大倍数
        bossScale = Vector3.one;
        string[] s = str[7].Split( '|' );
        if(s.Length >=3)
        {
            bossScale.x = getFloat(s[0]) ;
            bossScale.y = getFloat(s[1]) ;
            bossScale.z = getFloat(s[2]) ;
        }
        //boss位置
        bossPos = Vector3.zero;
        string[] p = str[8].Split( '|' );
        if( p.Length >= 3 )
        {
            bossPos.x = getFloat( p[0] );
            bossPos.y = getFloat( p[1] );
            bossPos.z = getFloat( p[2] );
        }

    }
}

public class BossIntroduceDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<BossIntroduceData> m_list;

    public BossIntroduceDataMap()
    {
        m_list = new List<BossIntroduceData>();
    }
    /// <summary>
    /// Scans the whole list without stopping, so when several rows share a scene id the last one is
    /// returned; null when none matches.
    /// </summary>
    public BossIntroduceData GetDataBySceneId( int sceneId )
    {
        BossIntroduceData m = null;
        for( int i = 0; i < m_list.Count; i++ )
        {
            if( m_list[i].sceneId == sceneId )
            {
                m = m_list[i];
            }
        }
        return m;
    }


    /// <summary>
    /// Skips the header and blank rows, and appends to m_list without clearing it, so each call
    /// adds to the entries already held.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {

        for (int i = 1; i < rows.Length; ++i)
        {
            if( !string.IsNullOrEmpty( rows[i].Trim() ) )
            {
                BossIntroduceData m = new BossIntroduceData();
                m.initWithStr( rows[i], ',' );
                m_list.Add( m );            
            }
        }
    }
}
