/// <summary>
/// Five values 0 to 4; CloseBtn and CenterBtn match DialogEventType's numbers.
/// </summary>
public enum ECompositeEventType
{
    CloseBtn,
    CenterBtn,
    ReduceBtn,
    AddBtn,
    MaxBtn
}
