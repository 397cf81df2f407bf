namespace Msdk
{
	/// <summary>
	/// 统一实名认证接口回调
	/// </summary>
	public delegate void RealNameAuthDelegate (RealNameAuthRet ret);
}
