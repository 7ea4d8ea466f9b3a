// Stand-in for UnityEngine.Debug: log lines go to the program's output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }
}
