/// <summary>
/// GameClient.checkNodeField's result for a stage that cannot be entered (0 is open).
/// CommonItemNotGetDialog refuses the same two values, 3 and 5, with the same message.
/// </summary>
public enum FieldStatus
{
    FIELD_STATUS_CONQUERED = 3,
    FIELD_STATUS_UNREALIZED = 5,
}
