namespace Msdk
{
    /// <summary>
    /// One QQ friend as the platform's relation answer names them: the friend list's entries are
    /// matched to the game's friends by openId (the game's name_ for a QQ friend) and shown by
    /// nickName.
    /// </summary>
    public class PersonInfo
    {
        public string openId;
        public string nickName;
    }
}
