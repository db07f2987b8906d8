using System.Diagnostics;

namespace HeyNamespace
{
    /// <summary>
    /// Debug assertions of the application; they do nothing in release builds.
    /// </summary>
    public static class AppError
    {
        public static void Assert(bool condition, string message)
        {
            Debug.Assert(condition, message);
        }

        public static void Assert(string message)
        {
            Debug.Assert(false, message);
        }
    }
}
