using System.Collections.Generic;
using static GameClient;
/// <summary>
/// Content for the reward dialog. When the data itself is non-null, MineGetRewardUI expects
/// m_infoList to be non-null too.
/// </summary>
public class MineGetRewardDialogData
{
    /// <summary>
    /// 标题
    /// </summary>
    public string m_title;

    /// <summary>
    /// 内容描述
    /// </summary>
    public string m_content;

    /// <summary>
    /// 开采信息
    /// </summary>
    public List<PlayerReward> m_infoList;
}
