// 武将界面参数
public class CardInfoSysPara : ChangeSysPara
{
    /// <summary>
    /// Card id handed to the card info subsystem along with direction and child type.
    /// </summary>
    public int m_cardID;
    // 构造方法
    public CardInfoSysPara(bool forward, int cardID,
        int childtype)
        : base(forward, ESubSys.CardInfoSys, childtype)
    {
        m_cardID = cardID;
    }
}
