/// <summary>
/// The condition that a carnival, holiday-carnival or returning-player task counts: its
/// configuration row's c_targetType_, parsed by name. No code reads a member, and the names are
/// the configuration's, which the tree does not hold; the server counts the progress.
/// </summary>
public enum ECarnivalTaskType
{
}
