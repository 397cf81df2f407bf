/// <summary>
/// Share buttons: Close is 0, ToFriend 1 and ToZone 2.
/// </summary>
public enum ShareBtnType
{ 
    Close = 0,
    ToFriend,
    ToZone,
}
