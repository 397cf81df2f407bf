namespace Msdk
{
/// <summary>
/// QQ版本信息
/// </summary>
    public enum QQVersion
    {
	    // 手Q未安装
	    kQQUninstall = 0,

        // 手Q==3.0.0
	    kQQVersion3_0 = 1,

	    // 手Q==4.0.0, 手Q==5.8.0
	    kQQVersion4_0 = 2,

	    // 4.1.0 < 手Q <= 4.3.1
	    kQQVersion4_2_1 = 3,

	    // 4.3.1 < 手Q <= 4.6.0 (发表说说不再有QQ号)
	    kQQVersion4_5 = 4,

	    // 4.6.0< 手Q <= 4.6.3
	    kQQVersion4_6 = 5,

	    // 手Q> 4.6.3
	    kQQVersion4_7 = 6,
    }
}
