/*
 * Estimates one device performance score from CPU frequency and core count, system memory,
 * graphics memory and a GPU score. The GPU score comes from matching the lowercase
 * graphicsDeviceName against vendor keywords and parsing a model number. That number is looked up
 * in the vendor's table, and rankWith weights the result by core count. getRank caches the score
 * on the instance, defaultPerformance offers a shared instance, and getRankInString reports the
 * parts as text.
 */
using System;
using UnityEngine;

public class Performance
{
    /// <summary>
    /// Rows are {model, fill rate, triangle rate}. getClosedDrawPerformance takes the first row
    /// whose model is not above the parsed one, so row order decides the fallback. The other vendor
    /// tables use the same layout.
    /// </summary>
    int[,] powervrInfo = new int[,] {
                                    {6430, 6400, 30},
                                    {6230, 6000, 30},
                                    {554, 2000, 100},
                                    {544, 1300, 55},
                                    {543, 1200, 55},
                                    {545, 500, 40},
                                    {540, 400, 30},
                                    {535, 200, 20},
                                    {531, 150, 15},
                                    {530, 120, 12},
                                    {520, 100, 10}};

    int[,] nvidiaInfo = new int[,] {
                                   {4,  6400, 0},
                                   {3,  1600, 0},
                                   {2,  1200, 0},
                                  };

    int[,] adrenoInfo = new int[,] {//显存不明
                                   {420,  10000, 0},  //Qualcomm Adreno (TM) 420  
                                   {330,  6000, 0}, //Qualcomm Adreno (TM) 330
                                   {320,  3200, 0},
                                   {305,  800,  80},
                                   {302,  600,  80},
                                   {230,  2500, 125},
                                   {225,  2400, 125},
                                   {220,  1600, 88},
                                   {205,  540,  57},
                                   {203,  600,  50},
                                   {200,  245,  42}
                                  };
    int[,] maliInfo = new int[,] { //显存不明
                                    {760,  10000, 0},
                                    {720, 10000, 0},
                                    {678, 8000, 0},
                                    {658,  8000, 0},
                                    {628,  6000, 0},
                                    {624, 6000, 0},
                                    {622,  5000, 0},
                                    {604,  5000, 0},                              
                                    {450,  1100, 50},
                                    {400,  400, 30},
                                    {300,  300, 30},
                                    {200,  275, 16}};

    int[,] gcInfo = new int[,] { //显存不明
                                {4000,  2500, 200},
                                {2000,  1250, 100},
                                {1000,  650,  50},
                                {800,   325,  35},
                                {400,   150,  15}};

    /// <summary>
    /// -1 marks a score not yet computed; getRank fills it once and returns the stored value after
    /// that.
    /// </summary>
    private int _devicePerformanceRank = -1;

    public int getRank()
    {
        if (_devicePerformanceRank != -1)
        {
            return _devicePerformanceRank;
        }
        _devicePerformanceRank = estimateRank();
        return _devicePerformanceRank;
    }

    public int estimateRank()
    {
        int gpuRank = 0;
        // Clamps the core count to 1..12, so 16 reported cores are scored as 12 and 0 as 1.
        int tmpCpuNum = SystemInfo.processorCount > 12 ? 12 : (SystemInfo.processorCount < 1 ? 1 : SystemInfo.processorCount);
        // Example: if getCpuMaxFre returns 2048 on 4 cores, 2048 / 1024 = 2, times 4, times
        // discountForMultiCore(4) = 0.7, gives 5.6, truncated to 5.
        int cpuRank = (int)(HWInfo.getCpuMaxFre() / 1024 * tmpCpuNum * discountForMultiCore(tmpCpuNum));
        // ram
        gpuRank += Mathf.Min(500, (int)HWInfo.getRomTotleMemSize());
        //显存划分到GPU策略里
        gpuRank += SystemInfo.graphicsMemorySize > 500 ? 500 : (SystemInfo.graphicsMemorySize < 0 ? 0 : SystemInfo.graphicsMemorySize);

        string renderer = SystemInfo.graphicsDeviceName;
        int gpuDrawRank = estimateRankForRenderer(renderer);
        // A zero GPU score, from an unknown renderer with no fill rate or from a vendor path
        // yielding zero, becomes 1000, so the CPU cap below is 500 rather than 0.
        if (gpuDrawRank == 0)
        {
            gpuDrawRank = 1000;
        }

        // Caps the CPU part at half the GPU score, so a fast CPU cannot outweigh a weak GPU.
        cpuRank = Mathf.Min(cpuRank, gpuDrawRank / 2);
        gpuRank += cpuRank;
        gpuRank += gpuDrawRank;
        // Example: system memory 3000 caps at 500, graphics memory 1024 caps at 500, and a CPU
        // part of 5 stays under 3600 / 2, so a GPU score of 3600 gives 500 + 500 + 5 + 3600 =
        // 4605.
        return gpuRank;
    }


    public string getRankInString()
    {
        string debugString = null;

        // Unlike estimateRank, this does not clamp the core count, divides the frequency by a
        // float, and lists the parts instead of summing them. SM is the memory value capped at 500
        // and GM the raw graphicsMemorySize.
        int tmpCpuNum = SystemInfo.processorCount;
        int cpuRank = (int)(HWInfo.getCpuMaxFre() / 1024f * tmpCpuNum * discountForMultiCore(tmpCpuNum));
        // ram
        debugString = "SM:" + Mathf.Min(500f, (float)HWInfo.getRomTotleMemSize());
        debugString += " GM:" + SystemInfo.graphicsMemorySize;       

        string renderer = SystemInfo.graphicsDeviceName;
        int gpuDrawRank = estimateRankForRenderer(renderer);
        if (gpuDrawRank == 0)
        {
            gpuDrawRank = 1000;
        }

        cpuRank = Mathf.Min(cpuRank, gpuDrawRank / 2);       
        debugString += " CPU:" + cpuRank;
        debugString += " GPU:" + gpuDrawRank;
        return debugString;
    }

    private int estimateRankForRenderer(string renderer)
    {
        // Vendors are tested in this order and the first match wins, so a name containing both
        // "adreno" and "gc" is scored as adreno; "gc" is tested only after every other keyword
        // misses.
        string lowerCaseRenderer = renderer.ToLower();
        if (lowerCaseRenderer.Contains("powervr") || lowerCaseRenderer.Contains("power vr"))
        {
            return rankForPowerVRSeries(lowerCaseRenderer);
        }
        else if (lowerCaseRenderer.Contains("adreno"))
        {
            return rankForAdrenoSeries(lowerCaseRenderer);
        }
        else if (lowerCaseRenderer.Contains("geforce") || lowerCaseRenderer.Contains("tegra"))
        {
            //some devices which uses nvidia tegra chip such as HP Tab7 showing that its renderer include "geforce ..".
            return rankForGeforceSeries(lowerCaseRenderer);
        }
        else if (lowerCaseRenderer.Contains("mali"))
        {
            return rankForMaliSeries(lowerCaseRenderer);
        }
        else if (lowerCaseRenderer.Contains("gc"))
        {
            //Vivanti GC
            return rankForVivanteGCSeries(lowerCaseRenderer);
        }
        else
        {
            // Unity reports -1 when the fill rate is unknown. Otherwise rankWith with one core
            // returns the fill rate unchanged, since the discount for one core is 1.
            if (SystemInfo.graphicsPixelFillrate != -1)
            {
                return rankWith(1, SystemInfo.graphicsPixelFillrate, 0);
            }
        }
        Debug.LogWarning("Unknown GPU:" + renderer);
        return 0;
    }

    /// <summary>
    /// Per-core weight is (n + 3) / (n + 1) / 2: 1 core gives 1.0, 4 give 0.7 and 8 about 0.61, so
    /// each extra core adds less.
    /// </summary>
    private static float discountForMultiCore(float coreNum)
    {
        return ((float)coreNum + 3f) / ((float)coreNum + 1f) / 2f;
    }

    /// <summary>
    /// Adds fill rate and triangle rate, then scales by core count times its discount; for example,
    /// 1355 with 4 cores gives 1355 × 4 × 0.7 = 3794.
    /// </summary>
    private static int rankWith(int gpuCoreNum, int pixelFillrate, int triangleRate)
    {
        return (int)((pixelFillrate + triangleRate) * gpuCoreNum * discountForMultiCore(gpuCoreNum));
    }

    private int rankForPowerVRSeries(string renderer)
    {
        //eg: PowerVR SGX 544MP   //MP: number of gpu core
        int startPos = renderer.IndexOf("vr") + "vr".Length;
        // startPos is passed by reference and then treated as the position after the model number.
        // The core count is read two characters further on, past "mp", only if text remains, and a
        // missing or zero count means one core.
        int gpuVersion = Util.transferString2IntFrom(renderer, ref startPos);
        int gpuCoreNum = 1;
        if (startPos + "mp".Length < renderer.Length)
        {
            startPos += 2;
            int i = Util.transferString2IntFrom(renderer, ref startPos);
            gpuCoreNum = (int)(i == 0 ? 1 : i);
        }


        int fillrate = 0;
        int triangleRate = 0;

        // Exact model match first; otherwise the first row at or below it, so model 550 takes the
        // 544 row (1300, 55).
        if (!getDrawPerformanceForPowerVRVersion(gpuVersion, ref fillrate, ref triangleRate))
        {
            getClosedDrawPerformance(gpuVersion, powervrInfo, ref fillrate, ref triangleRate);
        }

        return rankWith(gpuCoreNum, fillrate, triangleRate);
    }

    private int rankForMaliSeries(string renderer)
    {
        //eg: Mali-450 Mp4
        int startPos = renderer.IndexOf("mali") + "mali".Length;
        int version = Util.transferString2IntFrom(renderer, ref startPos);
        int gpuCoreNum = 1;
        if (startPos + "mp".Length < renderer.Length)
        {
            startPos += 2;
            int i = Util.transferString2IntFrom(renderer, ref startPos);
            gpuCoreNum = (int)(i == 0 ? 1 : i);
        }

        int fillrate = 0;
        int triangleRate = 0;
        // Example: model 460 has no row, so the first row at or below it, 450, supplies 1100 and
        // 50.
        if (!getDrawPerformance(version, maliInfo, ref fillrate, ref triangleRate))
        {
            getClosedDrawPerformance(version, maliInfo, ref fillrate, ref triangleRate);
        }
        return rankWith(gpuCoreNum, fillrate, triangleRate);
    }

    private int rankForGeforceSeries(string renderer)
    {
        //eg: tegra4  Tegra
        //eg: GeForce 12M for Notebooks
        int fillrate = 0;
        int triangleRate = 0;
        int gpuCoreNum = 1;
        int version = 0;
        if (renderer.Contains("tegra"))
        {
            int startPos = renderer.IndexOf("tegra") + "tegra".Length;
            version = Util.transferString2IntFrom(renderer, ref startPos);
            if (version == 0)
            {
                // A tegra name with no number after it returns a fixed 5000 without using the
                // table.
                return 5000;  //For NVIDIA tegra 5
            }
            if (!getDrawPerformance(version, nvidiaInfo, ref fillrate, ref triangleRate))
            {
                getClosedDrawPerformance(version, nvidiaInfo, ref fillrate, ref triangleRate);
            }
        }
        else
        {
            int startPos = renderer.IndexOf("geforce") + "geforce".Length;
            version = Util.transferString2IntFrom(renderer, ref startPos);

            // GeForce numbers of 16 and above share one fill rate; numbers of 12 and below share
            // another.
            if (version >= 16)
            {
                fillrate = 1600;
                triangleRate = 120;
            }
            else if (version <= 12)
            {
                fillrate = 1200;
                triangleRate = 71;
            }
        }

        return rankWith(gpuCoreNum, fillrate, triangleRate);
    }

    private int rankForAdrenoSeries(string renderer)
    {
        //eg: Adreno (TM) 400
        int startPos = renderer.IndexOf("adreno") + "adreno".Length;
        int gpuVersion = Util.transferString2IntFrom(renderer, ref startPos);
        int gpuCoreNum = 1;

        int fillrate = 0;
        int triangelRate = 0;
        // After rankWith, the result is scaled by 3/5 in integer arithmetic: the 330 row gives
        // 6000 × 3 / 5 = 3600.
        if (!getDrawPerformance(gpuVersion, adrenoInfo, ref fillrate, ref triangelRate))
        {
            getClosedDrawPerformance(gpuVersion, adrenoInfo, ref fillrate, ref triangelRate);
        }
        //0.6 is experimental number, for LG G4 ,nexus 5, so use it for all adreno device temporarily
        return rankWith(gpuCoreNum, fillrate, triangelRate) * 3 / 5;
    }

    private int rankForVivanteGCSeries(string renderer)
    {
        //Vivante GC1000 onboard on Nexus 6 
        //eg: Vivante GC860, Vivante GC860+
        int startPos = renderer.IndexOf("gc") + "gc".Length;
        int version = Util.transferString2IntFrom(renderer, ref startPos);
        int gpuCoreNum = 1;
        int fillrate = 0;
        int triangelRate = 0;
        if (!getDrawPerformance(version, gcInfo, ref fillrate, ref triangelRate))
        {
            getClosedDrawPerformance(version, gcInfo, ref fillrate, ref triangelRate);
        }

        // For model 800, a name ending in "g+" adds 250 and 25, and one ending in "lp" subtracts
        // 10 and 30. For 1000, a name ending in "t" replaces the table values with 2800 and 200.
        if (version == 800)
        {
            if (renderer.EndsWith("g+"))
            {
                fillrate += 250;
                triangelRate += 25;
            }
            else if (renderer.EndsWith("lp"))
            {
                fillrate += -10;
                triangelRate += -30;
            }

        }
        else if (version == 1000)
        {
            if (renderer.EndsWith("t"))
            {
                fillrate = 2800;
                triangelRate = 200;
            }
        }

        return rankWith(gpuCoreNum, fillrate, triangelRate);
    }

    private bool getDrawPerformanceForPowerVRVersion(int version, ref int fillrate, ref int triangelrate)
    {
        return getDrawPerformance(version, powervrInfo, ref fillrate, ref triangelrate);
    }

    /// <summary>
    /// Linear scan for an exact model; returns false and leaves the ref values untouched when no
    /// row matches.
    /// </summary>
    private bool getDrawPerformance(int version, int[,] info, ref int fillrate, ref int triangelrate)
    {
        bool ret = false;
        for (int i = 0; i < info.GetLength(0); i++)
        {
            if (info[i, 0] == version)
            {
                fillrate = info[i, 1];
                triangelrate = info[i, 2];
                ret = true;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Takes the first row whose model is at or below version, or the last row if none is; in the
    /// mali table, 100 gets the 200 row and 900 the 760 row.
    /// </summary>
    private void getClosedDrawPerformance(int version, int[,] info, ref int fillrate, ref int triangelrate)
    {
        int endIndex = info.GetLength(0) - 1;
        for (int i = 0; i <= endIndex; i++)
        {
            if (version >= info[i, 0] || i == endIndex)
            {
                fillrate = info[i, 1];
                triangelrate = info[i, 2];
                break;
            }
        }
    }


    //single instance of Performance
    public static Performance defaultPerformance = new Performance();

};
