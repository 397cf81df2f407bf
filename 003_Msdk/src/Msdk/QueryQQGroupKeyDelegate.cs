/*
 * Callback for the batch QQ group status query, carrying a GroupRet.
 */
namespace Msdk
{
	#region 批量查询QQ群的集团状态
    public delegate void QueryQQGroupKeyDelegate (GroupRet ret);
    #endregion
}
