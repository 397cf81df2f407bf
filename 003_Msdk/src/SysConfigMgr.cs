/// <summary>
/// The client's system settings. The client-operate settings hold iShowSelectListMap, the field
/// flags (SFightFieldData.m_iFlag) of the fields whose map-select screen is shown; none is set
/// until a setting names one.
/// </summary>
public class SysConfigMgr
{
    public class ClientOperateConfig
    {
        public int iShowSelectListMap;
    }

    private static SysConfigMgr instance = null;
    private ClientOperateConfig clientOperateConfig = new ClientOperateConfig();

    public static SysConfigMgr getInstance()
    {
        if (instance == null)
        {
            instance = new SysConfigMgr();
        }
        return instance;
    }

    public ClientOperateConfig getClientOperateConfig()
    {
        return clientOperateConfig;
    }
}
