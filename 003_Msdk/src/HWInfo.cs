/*
 * Reads Android hardware figures through Unity's Java bridge: each static getter creates an
 * AndroidJavaObject for a Java helper class, calls one method and converts the result. Most
 * getters cache into a static field that uses 0 as "not fetched yet", so a 0 result is requested
 * again on the next call. CPU frequencies arrive as Java strings and are parsed to numbers, while
 * storage sizes arrive in bytes and are reduced to megabytes.
 */
using UnityEngine;
public class HWInfo
{
    /// <summary>
    /// CPU核心数
    /// </summary>
    private static uint cpuCoreNum = 0;


    /// <summary>
    /// cpu最大频率
    /// </summary>
    private static int maxFre = 0;

    /// <summary>
    /// cpu当前频率
    /// </summary>
    private static int curFre = 0;

    /// <summary>
    /// Rom总大小
    /// </summary>
    private static long romTotleMemSize = 0;

    /// <summary>
    /// Rom可用大小
    /// </summary>
    private static long romAvaMemSize = 0;

    /// <summary>
    /// SD卡大小
    /// </summary>
    private static long sdTotleMemSize = 0;

    /// <summary>
    /// Sd卡可用大小
    /// </summary>
    private static long sdAvaMemSize = 0;

    public HWInfo()
    {        
        ulong number;
        string str = " s";
        ulong.TryParse(str, out number);
    }

    /// <summary>
    /// Cached CPU name; null means it has not been fetched yet, and once set it is never refreshed.
    /// </summary>
    static string cpuName = null;


    public static int getSDKVersion()
    {
        // Not cached: each call builds a new Java object and crosses the bridge again.
        AndroidJavaObject javaClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");

        int sdkVersion = javaClass.Call<int>("getSDKVersion");
        return sdkVersion;
    }

    public static string getCpuName()
    {
        if (cpuName == null)
        {
            AndroidJavaObject javaClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.CPUInfo");
            AndroidJavaObject str = javaClass.Call<AndroidJavaObject>("getCpuName");
            // The Java string comes back as an object reference; its toCharArray result supplies
            // the characters for a managed string.
            char[] c = str.Call<char[]>("toCharArray");
            cpuName = new string(c);            
        }
        return cpuName != null ? cpuName : string.Empty;
    }


    /// <summary>
    /// 获取Cpu核心数量
    /// </summary>
    public static uint getCpuCoreNumber()
    {
        if (cpuCoreNum == 0)
        {
            AndroidJavaObject javaClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.CPUInfo");
            cpuCoreNum = (uint)javaClass.Call<int>("getNumCores");
        }
        return cpuCoreNum;
    }


    public static int getCpuMaxFre()
    {
        if (maxFre == 0)
        {
            AndroidJavaObject javaClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.CPUInfo");
            AndroidJavaObject str= javaClass.Call<AndroidJavaObject>("getMaxCpuFreq");
            char[] c = str.Call<char[]>("toCharArray");
            string number = new string(c);

            // Empty text, or text that ulong.Parse rejects, falls back to 100. For example,
            // "1800000" gives 1800000 but "1.8GHz" gives 100. Since 100 is nonzero it is cached,
            // and the Java query is not retried.
            if (number != null && number.Length > 0)
            {
                try
                {
                    maxFre = (int)ulong.Parse(number);
                }
                catch
                {
                    maxFre = 100;
                }
            }
            else { maxFre = 100; }
        }
        return maxFre;
    }

    /// <summary>
    /// 获取CPU当前频率
    /// </summary>
    public static int getCpuCurFre()
    {
        // Cached after the first nonzero read, so later calls return that first sample rather than
        // the frequency at the time of the call.
        if (curFre == 0)
        {
            AndroidJavaObject javaClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.CPUInfo");
            AndroidJavaObject str = javaClass.Call<AndroidJavaObject>("getCurCpuFreq");
            char[] c = str.Call<char[]>("toCharArray");
            string number = new string(c);

            if (number != null && number.Length > 0)
            {
                try
                {
                    curFre = (int)ulong.Parse(number);
                }
                catch
                {
                    curFre = 100;
                }
            }
            else { curFre = 100; }
        }
        return curFre;
    }

    /// <summary>
    /// Rom总大小
    /// 获取byte单位的大小后，除1024*1024返回M
    /// </summary>
    public static long getRomTotleMemSize()
    {
        if (romTotleMemSize == 0)
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");

            romTotleMemSize = jo.Call<long>("getRomTotleMemSize");
            // Dividing by 1024 twice turns bytes into whole megabytes, truncating: 5,368,709,120
            // gives 5120. Anything under 1,048,576 gives 0, so it is fetched again on the next
            // call.
            romTotleMemSize = romTotleMemSize / 1024 / 1024;
        }
        return romTotleMemSize;
    }

    /// <summary>
    /// Rom可用大小
    /// 获取byte单位的大小后，除1024*1024返回M
    /// </summary>
    public static long getRoamAvaliableMemSize()
    {
        if (romAvaMemSize == 0)
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");

            // Same conversion as the total. The figure is a snapshot from the first call that
            // returned at least 1 MB and does not follow later changes in free space.
            romAvaMemSize = jo.Call<long>("getRomAvailableMemSize");
            romAvaMemSize = romAvaMemSize / 1024 / 1024;
        }
        return romAvaMemSize;
    }

    /// <summary>
    /// Sd卡大小
    /// 获取byte单位的大小后，除1024*1024返回M
    /// </summary>
    public static long getSDTotleMemSize()
    {
        if (sdTotleMemSize == 0)
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");

            sdTotleMemSize = jo.Call<long>("getSDTotleMemSize");
            sdTotleMemSize = sdTotleMemSize / 1024 / 1024;
        }

        return sdTotleMemSize;
    }

    /// <summary>
    /// Sd卡可用大小
    /// 获取byte单位的大小后，除1024*1024返回M
    /// </summary>
    public static long getSDAvaliableMemSize()
    {
        if (sdAvaMemSize == 0)
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");

            sdAvaMemSize = jo.Call<long>("getSDAvailableMemSize");
            sdAvaMemSize = sdAvaMemSize / 1024 / 1024;
        }
        return sdAvaMemSize;
    }


    public static float getIOSVersion()
    {

        return 0;

    }

}
