/*
 * Mine result from the server: a win flag, a fixed reward, a random reward and a user id.
 */
using static GameClient;

public class ServerMineResultInfo
{
    public int is_win;
    public ERewardType itemType;
    public int itemId;
    public int itemCount;
    public ERewardType randItemType;
    public int randItemId;
    public int randItemNum;
    public long user_id;
}
