// Stand-in for Unity's StackTraceUtility: the .NET stack trace of the caller.
namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return System.Environment.StackTrace;
        }
    }
}
