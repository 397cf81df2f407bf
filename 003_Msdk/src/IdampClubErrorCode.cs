/// <summary>
/// The core's answer to a family (club) request: success is 0, the failures follow in the order
/// the screens test them (the server's numbering is not in the tree).
/// </summary>
public enum IdampClubErrorCode
{
    IDAMP_CLUB_ERR_SUCCED,
    IDAMP_CLUB_ERR_NOT_CHAMBER,
    IDAMP_CLUB_ERR_OTHER_FAMILY,
    ERROR_FAMILY_PLAYER_RANK_FULL,
    IDAMP_CLUB_ERR_CHANGE_RANK_NEED_AUTHORITY,
    ERROR_FAMILY_NAME_ALREADY_EXIST,
    ERROR_UTF8_STRING_TOO_LONG,
    IDAMP_CLUB_ERR_RES_COST_FAIL,
}
