/// <summary>
/// Holds a carnival task's id, progress, state and point as plain fields.
/// </summary>
public class CarnivalServerData
{
    public int id;
    public int progress;
    public GameClient.ECarnivalTaskStatus state;
    public int point;
}
