/// <summary>
/// Kinds of guide step.
/// </summary>
public enum EGuideType
{
    Dialog,
    BtnGuide,
    DialogAndBtnGuide,
    FieldOutForbidden,
    FieldOverBackLobby,
    UIRelated,
    ShowHeroDialog,
    EnterFieldDialog,
    EnterLobbyDialog,
    Field3DUIGuide,

    /// <summary>
    /// GuideSys's name for a dialog step.
    /// </summary>
    DialogGuide = Dialog,
}
