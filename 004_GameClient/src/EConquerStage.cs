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
    EConquerStage_Peak,
    // The conquest screens' other names for the stages: the join is where line-ups are set
    // (Champion, Embattling), the elimination the knock-out rounds, the peak the final eight.
    EConquerStage_NONE = EConquerStage_Init,
    EConquerStage_CLOSE = EConquerStage_End,
    EConquerStage_IDLE = EConquerStage_Idle,
    Apply = EConquerStage_Idle,
    EConquerStage_JOIN = EConquerStage_Join,
    Champion = EConquerStage_Join,
    EConquerStage_Embattling = EConquerStage_Join,
    EConquerStage_ELIMINATION = EConquerStage_Elimination,
    STAGE_ELIM = EConquerStage_Elimination,
    Elimination = EConquerStage_Elimination,
    Knockout = EConquerStage_Elimination,
    EConquerStage_PEAK = EConquerStage_Peak,
    STAGE_PEAK = EConquerStage_Peak,
    E_Knockout = EConquerStage_Peak,
}
