/// <summary>
/// Positions of the prepare screen's mop-up objects in PrepareSysUI.m_cleanObjs, in the order its
/// constructor adds them: the times button, the single button, the "cannot clean" label.
/// </summary>
public enum CleanObjPos
{
    CleanOutTimes,
    CleanOut,
    CanNotClean,
}
