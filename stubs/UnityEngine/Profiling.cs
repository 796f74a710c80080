// Stand-in for UnityEngine.Profiling: the scripts only import the namespace; samples are not timed.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
