// Stand-in for Unity's Screen and SleepTimeout: no display here; the setting is only kept.
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
