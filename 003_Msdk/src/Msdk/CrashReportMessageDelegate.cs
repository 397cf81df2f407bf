using System;

namespace Msdk
{
	/// <summary>
	/// 获取捕获的crash的log string回调
	/// </summary>
    public delegate String CrashReportMessageDelegate();
}
