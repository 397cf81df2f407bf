/// <summary>
/// The mall's pages (its ChangeSysPara's m_childSysType): the diamond shop, where the chests'
/// shop button leads.
/// </summary>
public enum EMallType
{
    MT_DIAMOND_SHOP,
}
