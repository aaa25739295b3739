// Stand-in for the Unity engine: Application; a call to the hosting page prints a line.
namespace UnityEngine
{
    public static class Application
    {
        public static void ExternalCall(string functionName, params object[] args)
        {
            System.Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }
}
