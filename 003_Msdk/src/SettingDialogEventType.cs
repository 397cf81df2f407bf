/// <summary>
/// Settings dialog events are numbered implicitly from Close = 0 to Survey = 30. Inserting a member
/// in the middle renumbers every member after it.
/// </summary>
public enum SettingDialogEventType
{
    Close = 0,
    ChangeName,
    RandomName,
    ForChangeName,
    GameAnnouncement,
    SetVoice,
    ToLogin,
    SetMusic,
    SetSound,
    CloseDialog,
    ForChangeHeadIcon,
    ChangeHeadIcon,
    TitleManaget,
    Flaunt,
    World,
    ArmyGroup,
    FriendShip,
    Queue,
    Notice,
    Assistant,
    TgPlayerInfo,
    TgSysSetting,
    BtnPush,
    BtnDuel,
    GiftExchange,
    ParticleQulity,
    CameraEffect,
    RoleEffect,
    SetOutLine,
    LogOut,
    Survey,
}
