namespace Msdk
{
	/// <summary>
	/// 获取捕获的crash的log byte[]回调
	/// </summary>
    public delegate byte[] CrashReportDataDelegate();
}
