/*
 * Download state callback with an integer state, an error code and error message text.
 */
using System;

namespace Msdk
{
    public delegate void DownloadAppStateDelegate (int state, int errorCode, String errorMsg);
}
