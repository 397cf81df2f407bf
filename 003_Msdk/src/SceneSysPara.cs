/*
 * Parameters for switching into the fight field map system. They carry an optional scene, node and
 * source id, a difficulty, and the child sys type set on the base class; -1 marks an id as unset.
 */
using Proto;
using GameLoader.Utils;

public class SceneSysPara : ChangeSysPara
{
    public int m_sceneId;                                //scene id
    public int m_nodeId;                                 //node id
    public int m_getItemId = -1;                         //获取途径Id
    public TGEnum.FightFieldMapType m_difficulty;
    public bool NoSet { get { return m_noSet; } }
    
    /// <summary>
    /// true表示不需要设置子界面
    /// </summary>
    private bool m_noSet;
    /// <summary>
    /// 如果为true，将不会直接打开具体章节的界面，而是会强制退出到大洲界面进行选择
    /// </summary>
    public bool forceNotOpenChapterPanel;

    /// <summary>
    /// Opens the map without preselecting anything: every id is -1, NoSet is true and the child sys
    /// type is 1.
    /// </summary>
    public SceneSysPara(bool forward) : base(forward, ESubSys.FightFieldMapSys)
    {
        m_sceneId = -1;
        m_nodeId = -1;
        m_difficulty = TGEnum.FightFieldMapType.Normal;
        m_noSet = true;
        m_getItemId = -1;
        m_childSysType = 1;
    }

	/// <summary>
	/// Targets the given scene and node on Normal difficulty and keeps itemId as the source id.
	/// NoSet is false and the child sys type is 1.
	/// </summary>
	public SceneSysPara(bool forward, int secneId, int nodeId,int itemId) : base(forward, ESubSys.FightFieldMapSys)
	{
        m_sceneId = secneId;
        m_nodeId = nodeId;
        m_difficulty = TGEnum.FightFieldMapType.Normal;
        m_noSet = false;
        m_getItemId = itemId;
        m_childSysType = 1;
	}
    public SceneSysPara(bool forward, TGEnum.FightFieldMapType difficult) : base(forward, ESubSys.FightFieldMapSys)
    {
        m_sceneId = -1;
        m_nodeId = -1;
        m_difficulty = difficult;
        m_noSet = false;
        m_getItemId = -1;
        // Here the child sys type equals the integer value of the chosen difficulty instead of the
        // fixed 1 used by the other constructors.
        m_childSysType = (int)difficult;
    }
}
