/// <summary>
/// A delegate type taking one string parameter and returning nothing.
/// </summary>
public delegate void ChatLinkEventHandler(string para);
