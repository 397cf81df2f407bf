/// <summary>
/// Byte keys for player settings. Values run implicitly from 0 to 11; SkipHeroOp_Other is pinned at
/// 13, which skips 12, so the later members count from 14 to 22, and MaxType sits at 255.
/// </summary>
public enum PlayerInfo:byte 
{
    UserName = 0,
    Password,
    FightSpeed,
    GameAudio,
    FightAuto,
    FieldType,
    SceneID,
    NodeID,
    GameMusic,
    SkipHeroOp, //是否跳过战斗中角色OP
    BossHello,
    SkipHeroOp_Scene, //是否跳过子场景中角色OP
    SkipHeroOp_Other = 13,//是否跳过其他类型的角色OP
    WorldChat, //是否接收世界消息
    ArmyGroupChat,//是否接收军团消息
    FriendChat,//是否接收好友消息
    QueueChat,//是否接受队伍消息
    PetFollow,
    CBPtalk,
    AttainMaxLvExp,//到达满级之后设置获得经验
    NeedMaxLvExp,//满级之后自动转化为其他道具，需要的经验
    MaxLvExp_LV,//满级之后自动转化为其他道具，转化道具表的ID
    MaxType = 255,
}
