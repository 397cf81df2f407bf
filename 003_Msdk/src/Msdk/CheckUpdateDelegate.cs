/*
 * Update check result: new package size, feature text, patch size, status, URL and update method.
 */
using System;

namespace Msdk
{
    public delegate void CheckUpdateDelegate (long newApkSize, string newFeature, long patchSize, int status, String updateDownloadUrl, int updateMethod);
}
