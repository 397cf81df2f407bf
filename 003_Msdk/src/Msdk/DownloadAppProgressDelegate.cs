/*
 * Download progress callback with the bytes received so far and the total length.
 */
namespace Msdk
{
    public delegate void DownloadAppProgressDelegate (long receiveDataLen, long totalDataLen);
}
