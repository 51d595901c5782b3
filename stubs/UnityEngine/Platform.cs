// Stand-in for the Unity engine (it can't run here): input, time, saved values and the
// application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The example program sets the phone's tilt, the keyboard axis and the back key.
    /// </summary>
    public static class Input
    {
        public static Vector3 acceleration { get; internal set; }
        internal static float horizontal;
        internal static bool escape;

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && escape;
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    /// <summary>
    /// Ints by key, kept in a plain text file in the working folder so that they are there at the
    /// next start; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Load()
        {
            values.Clear();
            if (File.Exists(file))
            {
                foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('=')))
                {
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.Ask(Array.IndexOf(Engine.buildList, name), name);
        }

        public static void LoadLevelAsync(string name)
        {
            LoadLevel(name);
        }

        public static void LoadLevelAsync(int index)
        {
            Engine.Ask(index, index.ToString());
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        /// <summary>
        /// There is no browser: the address that would open is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }
}
