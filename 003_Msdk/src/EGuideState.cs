/// <summary>
/// Guide lifecycle and UI guide modes.
/// </summary>
public enum EGuideState
{
    StartGuide,
    FinishGuide,
    UIGuide,
    UIDialogGuide,
    _None = -1, // no guide step: the campaign map's name for it; GuideSys sends no event with it
}
