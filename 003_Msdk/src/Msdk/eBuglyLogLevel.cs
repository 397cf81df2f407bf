namespace  Msdk
{
	/// <summary>
	/// bugly日志等级
	/// </summary>
	public enum eBuglyLogLevel
	{
		/*SilentAssert Log*/
		eBuglyLogLevel_S 	 = 0,   
		/*Error Log*/
		eBuglyLogLevel_E     = 1,
		/*Warn Log*/
		eBuglyLogLevel_W     = 2,
		/*Info Log*/
		eBuglyLogLevel_I     = 3,
		/*Debug Log*/
		eBuglyLogLevel_D     = 4,
		/*Verbos eLog*/
		eBuglyLogLevel_V     = 5
	}
}
