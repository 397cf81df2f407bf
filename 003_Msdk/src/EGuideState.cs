/// <summary>
/// Guide lifecycle and UI guide modes.
/// </summary>
public enum EGuideState
{
    StartGuide,
    FinishGuide,
    UIGuide,
    UIDialogGuide,
}
