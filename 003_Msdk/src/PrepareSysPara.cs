/// <summary>
/// Carries the arguments for switching into the SYS_PREPARE sub-system: the scene and field data,
/// the entry type, an item id and count, formation warning text, and a ChangeSysPara for a special
/// exit. No constructor sets m_specialExitSysPara, so it stays null until it is assigned.
/// </summary>
public class PrepareSysPara : ChangeSysPara
{
    public GameClient.SSceneData m_sceneData;
    public GameClient.SFightFieldData m_fieldData;
    public FieldEnterType m_enterType;

    public int m_getItemId;

    public int m_getItemCount;

    public string m_formationWarningStr;

    public ChangeSysPara m_specialExitSysPara;

    public PrepareSysPara(bool forward, GameClient.SSceneData sceneData, GameClient.SFightFieldData fieldData,int getItemId=0, int getItemCount=1 , FieldEnterType enterType = FieldEnterType.Scene)
        : base(forward, ESubSys.SYS_PREPARE)
    {
        m_sceneData = sceneData;
        m_fieldData = fieldData;
        m_enterType = enterType;

        m_getItemId = getItemId;
        m_getItemCount = getItemCount;
        m_formationWarningStr = string.Empty;
    }

    /// <summary>
    /// Same as the first constructor, except that it takes the formation warning text instead of
    /// leaving it empty.
    /// </summary>
    public PrepareSysPara(bool forward, GameClient.SSceneData sceneData, GameClient.SFightFieldData fieldData, string warningStr, int getItemId = 0, int getItemCount = 1, FieldEnterType enterType = FieldEnterType.Scene)
        : base(forward, ESubSys.SYS_PREPARE)
    {
        m_sceneData = sceneData;
        m_fieldData = fieldData;
        m_enterType = enterType;
        m_getItemId = getItemId;
        m_getItemCount = getItemCount;
        m_formationWarningStr = warningStr;
    }

    /// <summary>
    /// Scene and field data are null, and m_getItemCount stays 0 rather than the other
    /// constructors' default of 1.
    /// </summary>
    public PrepareSysPara(bool forward)
        : base(forward, ESubSys.SYS_PREPARE)
    {
        m_sceneData = null;
        m_fieldData = null;
        m_enterType = FieldEnterType.Scene;
        m_getItemId = 0;
    }
}

//选择卡牌属性数据
public class FormationInfo
{
    public bool m_boss = false;
    /// <summary>
    /// Created with the object, so m_cardData starts non-null, while the two strings start null.
    /// </summary>
    public NormalCardHeadData m_cardData = new NormalCardHeadData();
    public string m_enemyMessage = null;
    public string m_elementSpriteName = null;
}
