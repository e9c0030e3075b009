// Stand-in for Unity's Time: no engine runs here. Time.time is real seconds since the engine
// started, read once per frame by EngineHost.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }
}
