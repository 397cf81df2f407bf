/// <summary>
/// Gift screen events: Close is 0, then QQVip, SuperVip and PayVip are 1–3.
/// </summary>
public enum QQVIpGiftEvterType
{
    Close,
    QQVip,
    SuperVip,
    PayVip,
}
