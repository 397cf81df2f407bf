// Stand-in for the device-info plugin, the Java classes "com.DefaultCompany.HWInfo.CPUInfo" and
// ".MemoryInfo" that HWInfo calls through AndroidJavaObject (the device is not rebuilt): it answers
// through AndroidJavaHost with this machine's figures, read where the plugin reads them on a phone.
// getMaxCpuFreq is the CPU's highest clock in kHz (sysfs, blank when the machine does not tell it),
// as a Java String whose toCharArray hands it on; getRomTotleMemSize is the size in bytes of the disk
// that holds the working folder. The plugin's other calls answer nothing.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class HWInfoDevice
{
    const string CpuClass = "com.DefaultCompany.HWInfo.CPUInfo";
    const string MemoryClass = "com.DefaultCompany.HWInfo.MemoryInfo";
    const string StringClass = "java.lang.String";
    const string MaxFreqFile = "/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq";

    static readonly ConditionalWeakTable<AndroidJavaObject, string> s_strings = new ConditionalWeakTable<AndroidJavaObject, string>();

    public static void Register()
    {
        AndroidJavaHost.Register(CpuClass, call => call.Member == "getMaxCpuFreq" ? JavaString(File.Exists(MaxFreqFile) ? File.ReadAllText(MaxFreqFile).Trim() : "") : null);
        AndroidJavaHost.Register(MemoryClass, call => call.Member == "getRomTotleMemSize" ? (object)new DriveInfo(Path.GetFullPath(".")).TotalSize : null);
        AndroidJavaHost.Register(StringClass, call => call.Member == "toCharArray" && s_strings.TryGetValue(call.Target, out string text) ? text.ToCharArray() : null);
    }

    static AndroidJavaObject JavaString(string text)
    {
        AndroidJavaObject str = new AndroidJavaObject(StringClass);
        s_strings.Add(str, text);
        return str;
    }
}
