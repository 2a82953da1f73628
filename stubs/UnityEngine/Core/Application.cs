// Stands in for UnityEngine.Application, Screen, SleepTimeout, Debug and AndroidJavaProxy. The data folder is
// $GAME_DATA_DIR, else save/ under the working directory; OpenURL and Quit print what they would do;
// Debug writes one line per message to standard output.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        internal static string DataFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Fixed to Android, unlike Unity, which reports the platform the game is running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath => DataFolder;
        /// <summary>
        /// Same folder as persistentDataPath; in Unity dataPath is the player's own data folder.
        /// </summary>
        public static string dataPath => DataFolder;
        public static string identifier => "com.example.game";
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Engine.Broadcast("OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors print like plain messages, with no log type.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
        public static void LogException(Exception exception) => Console.Out.WriteLine(exception.ToString());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
