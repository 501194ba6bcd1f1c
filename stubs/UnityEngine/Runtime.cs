// Stand-in for the Unity engine's runtime services that the scripts call: Time, PlayerPrefs
// (kept in a file under Application.persistentDataPath), Application, Screen, SystemInfo, Input
// and Debug (to standard error). The device is this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        // Read at first use.
        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        internal static void Forget() => values = null;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else persistent/ here.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "persistent" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform =>
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>From this machine's network interfaces; a test may set it.</summary>
        public static NetworkReachability internetReachability = Probe();

        internal static NetworkReachability Probe() =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>Saves PlayerPrefs and ends the run.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        /// <summary>
        /// A fixed height in this stub, unlike Unity, where Screen.height gives the current screen
        /// or window height in pixels.
        /// </summary>
        public static int height = 1080;
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        /// <summary>This machine has none; a test may set it.</summary>
        public static bool supportsAccelerometer;
    }

    /// <summary>
    /// Only three keys exist in this stub, unlike Unity's KeyCode, which covers the whole keyboard,
    /// mouse and joystick buttons, so the example host rejects any other key name.
    /// </summary>
    public enum KeyCode { Escape, Menu, Home }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
