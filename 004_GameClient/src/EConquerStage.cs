/// <summary>
/// Init is 0 and End is 1, so numeric order does not follow the order in which stages run.
/// </summary>
public enum EConquerStage : byte
{
    EConquerStage_Init,
    EConquerStage_End,
    EConquerStage_Idle,
    EConquerStage_Join,
    EConquerStage_Elimination,
    EConquerStage_Peak
}
