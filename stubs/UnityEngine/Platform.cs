// Stand-in for Unity's device information: Screen (a fixed 1280x720 window), SystemInfo, Handheld,
// iPhoneUtils, Profiler and Network.player, with plain values since there is no device.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsPixelFillrate { get { return 0; } }
        public static string graphicsDeviceName { get { return "none"; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class iPhoneUtils
    {
        public static void Vibrate() { }
    }

    public static class Profiler
    {
        public static uint GetMonoHeapSize() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
        public static int GetRuntimeMemorySize(Object o) { return 0; }
    }
}

namespace UnityEngine
{
    // Unity 4's multiplayer networking, of which only the local address is asked for.
    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }
}
