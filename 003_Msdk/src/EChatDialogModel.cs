/// <summary>
/// Four chat window modes numbered 0 to 3, with Mini first.
/// </summary>
public enum EChatDialogModel
{
    Mini,
    Plus,
    Hide,
    PlusWithoutMini,
}
