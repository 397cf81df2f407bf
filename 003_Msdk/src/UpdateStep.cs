/// <summary>
/// 更新流程步骤
/// </summary>
public enum UpdateStep
{ 
	/// <summary>
	/// Steps are numbered explicitly 0 to 7 in flow order.
	/// </summary>
	Step_None = 0,                	//空步骤, 什么都不做.
	Step_BeginCheck = 1,            //检查是否下载解压版本ab
	Step_UnCompressFile = 2,		//解压本机内置bundle到DataPath
	Step_GetServerVersion = 3,		//得到服务器版本号
	Step_DownLoadNewFile = 4,		//下载需要更新的文件
	/// <summary>
	/// Patches are applied after downloading, before the update finishes.
	/// </summary>
	Step_ApplyPatchFile = 5,        //应用补丁差量包
	Step_UpdateFinish = 6,			//更新结束
	/// <summary>
	/// Failure is a separate terminal value after UpdateFinish.
	/// </summary>
	Step_UpdateFail = 7,            //更新失败                     
};
