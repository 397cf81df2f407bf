/// <summary>
/// Class with no members; only its empty constructor exists.
/// </summary>
internal class EmptyMarker
{
    public EmptyMarker()
    {
        return;
    }
}
