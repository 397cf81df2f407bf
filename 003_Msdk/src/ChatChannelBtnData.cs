/// <summary>
/// Pairs a chat channel type with the display name shown for it.
/// </summary>
public class ChatChannelBtnData
{
    public EChatType channel;
    public string name;
}
