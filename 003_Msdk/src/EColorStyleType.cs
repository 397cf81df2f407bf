/// <summary>
/// The two parts of a fashion that take a colour, in the order the colouring dialog steps through
/// them; the native core takes the value as its style type.
/// </summary>
public enum EColorStyleType
{
    EST_Hair,
    EST_Body,

    // Other names the callers write for them.
    Hair = EST_Hair, COLOR_HAIR = EST_Hair,
    Clothes = EST_Body, COLOR_BODY = EST_Body,
}
