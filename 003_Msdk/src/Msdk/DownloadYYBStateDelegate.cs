using System;

namespace Msdk
{
	//应用宝下载流程回调
	//state为1表示开始下载，state为2表示下载失败，state为3表示下载完成
    public delegate void DownloadYYBStateDelegate(String url, int state, int errorCode, String errorMsg);
}
