/*
 * Lobby player info extended with one player's mine state. m_canFight starts as true.
 */
using static GameClient;
using ClientService;
public class PlayerMineInfoData : LobbyPlayerInfo
{
    public int infoId;
    public int minePos;
    public int imageIndex;
    public EMineralType mineralType;
    public byte robbedTimes;
    public long beginTime;
    public float resourceCount;
    public int challangeCost;
    public bool m_canFight = true;
}
