/// <summary>
/// The team dungeon's invitation, opened from the dialog table (ESysTypeDialog.TeamPveEnterDialog):
/// it asks the server for the player's dungeon team; the answer (handleDungeonQueryRsp, LobbySys)
/// leads into the team dungeon screen. Its own window is not in the tree.
/// </summary>
public class TeamMatchDialog
{
    static TeamMatchDialog s_instance;

    public static TeamMatchDialog GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new TeamMatchDialog();
        }
        return s_instance;
    }

    public void InviteToMatchTeamPvE()
    {
        EldaRaCore.HandleGMCmd("dungeon_query");
    }

    public void Destroy()
    {
        s_instance = null;
    }
}
