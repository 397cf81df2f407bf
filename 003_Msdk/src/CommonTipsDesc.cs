/// <summary>
/// How CommonTipsManager shows an item's tip: SI_UNIQUE, one tip at a time, a new one taking the
/// place of the last (the one window the manager keeps).
/// </summary>
public class CommonTipsDesc
{
    public enum eShowMode
    {
        SI_UNIQUE,
    }
}
