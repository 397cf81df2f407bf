/// <summary>
/// The part of the player's outfit that is coloured; the value indexes the colouring dialog's
/// per-part arrays and its selectors (ColorSelect0 hair, ColorSelect1 body), which loop from
/// EST_Hair to EST_Body. The other names are those PubMethod and PlayerSysCharacter use.
/// </summary>
public enum EColorStyleType
{
    EST_Hair,
    EST_Body,

    Hair = EST_Hair,
    COLOR_HAIR = EST_Hair,
    Clothes = EST_Body,
    COLOR_BODY = EST_Body,
}
