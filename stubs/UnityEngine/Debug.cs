// Stand-in for the Unity engine, which cannot be had here: the console log, printed.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
