/// <summary>
/// Holds resource paths and server command strings for the robber activity. The trigger and
/// start-fight commands end in a space so SendMessage can append a robber id. The enter and exit
/// commands are the ones SendMessage withholds while activity 2 is closed.
/// </summary>
public class RobberConstPath
{
    public static bool IsEnter = false;

    public static readonly string RobberName = "Npc_Home_Robber";

    public static readonly string RobberPath = "FamilyRobberSys/RobberPath";
    public static readonly string AttackPicPath = "FamilyRobberSys/AttackPic";


    public static readonly string Pact_Enter = "familyEnterActive 2"; //:家族活动
    public static readonly string Pact_Exit = "familyLeaveActive 2"; //:退出家族字段 
    public static readonly string Pact_GetInfo = "familyRobberInfo"; //:获取强盗信息 
    public static readonly string Pact_Trigger = "familyReqFightRobber "; //:触发切磋
    public static readonly string Pact_OverTime = "familyOverTime"; //:子节点超时
    public static readonly string Pact_StartFight = "familyStartFightRobber "; //:开始战斗

    public static readonly string Pact_RetFight = "requestScene FamilyRobberScene"; //:开始战斗
}
