/// <summary>
/// Three tabs in order: LatestContracts 0, Friends 1, QQFriends 2.
/// </summary>
public enum FriendTab
{
    LatestContracts,
    Friends,
    QQFriends
}
