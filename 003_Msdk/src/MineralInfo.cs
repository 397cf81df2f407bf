/*
 * Describes one mineral for the check panel: its id, type, name and text fields.
 */
using static GameClient;

public class MineralInfo
{
    public int m_itemID;

    public EMineralType type;
    public string m_itemName;
    public string m_luaStr;
    public string m_content;
}
