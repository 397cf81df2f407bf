/*
 * Progress callback for a URL, with received and total data lengths as longs.
 */
using System;

namespace Msdk
{
    public delegate void DownloadYYBProgressDelegate(String url, long receiveDataLen, long totalDataLen);
}
