// Stands in for the Unity engine and its host: the scene that keeps the objects and runs the frames,
// input, screen, time, log, PlayerPrefs in memory, and Resources read from the Resources folder beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Scene
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();

        // One frame as Unity runs it: Start once before the first Update, Update, coroutines, LateUpdate.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in scripts.ToArray())
                if (Live(script) && !script.started)
                {
                    script.started = true;
                    Run(script, script.Call("Start") as IEnumerator);
                }
            foreach (MonoBehaviour script in scripts.ToArray())
                if (Live(script))
                    script.Call("Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.owner.gameObject.activeInHierarchy && Time.time > routine.resumeAt)
                {
                    if (routine.steps.MoveNext())
                        routine.resumeAt = ResumeAt(routine.steps.Current);
                    else
                        routines.Remove(routine);
                }
            foreach (MonoBehaviour script in scripts.ToArray())
                if (Live(script))
                    script.Call("LateUpdate");
            Input.wasDown = Input.mouseDown;
        }

        // Unloads the scene and forgets PlayerPrefs, so that the next scene starts fresh.
        public static void Clear()
        {
            foreach (GameObject root in GameObject.all.ToArray())
                if (root.transform.parent == null && root.activeInHierarchy)
                    root.Activated(false);
            GameObject.all.Clear();
            scripts.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0f;
            Input.mouseDown = Input.wasDown = false;
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps != null && steps.MoveNext())
                routines.Add(new Routine { owner = owner, steps = steps, resumeAt = ResumeAt(steps.Current) });
        }

        static float ResumeAt(object yielded)
        {
            WaitForSeconds wait = yielded as WaitForSeconds;
            return Time.time + (wait == null ? 0f : wait.seconds);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        internal static bool wasDown;
        /// <summary>
        /// The button argument is ignored, so every button shares one state; Unity tracks each
        /// button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown && !wasDown; }
        public static bool GetMouseButtonUp(int button) { return !mouseDown && wasDown; }
        public static bool GetMouseButton(int button) { return mouseDown; }
    }

    public static class Screen
    {
        public static int width = 540;
        public static int height = 960;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.ContainsKey(key) ? values[key] : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save does nothing: values live only in memory and are gone when the program ends, unlike
        /// Unity, which writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        // A TextAsset gives the file's text; a Material is a blank material named after its file.
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
                return null;
            T loaded = new T();
            loaded.name = Path.GetFileName(path);
            TextAsset asset = loaded as TextAsset;
            if (asset != null)
                asset.text = File.ReadAllText(files[0]);
            return loaded;
        }
    }
}
