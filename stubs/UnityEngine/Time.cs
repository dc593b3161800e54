// Stand-in for the Unity engine: real seconds since the stand-in started.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float time
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }
}
