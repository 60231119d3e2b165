// Stand-in for the Unity engine (not served here): the frame loop, time, scenes, saved prefs and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What the engine does between the scripts' calls; only the host (the example) calls Frame.
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal class Routine
        {
            public IEnumerator body;
            public MonoBehaviour owner;
            public string method;
            int frame;
            double until;
            AsyncOperation operation;

            public bool Due() => frame < frames && clock >= until && (operation == null || operation.isDone);

            public bool Next()
            {
                if (!body.MoveNext())
                {
                    return false;
                }
                frame = frames;
                until = body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
                operation = body.Current as AsyncOperation;
                return true;
            }
        }

        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double clock;
        static int frames;

        // One frame of 1/60 s: Start, Update, coroutines, due invokes, OnGUI, then scene loads.
        public static void Frame()
        {
            frames++;
            // Every frame here lasts a fixed 1/60 s scaled by timeScale, unlike Unity, which
            // measures the real frame time; at timeScale 1, sixty frames advance the clock by one
            // second.
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            List<MonoBehaviour> scripts = SceneManager.objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => s.live && !s.started))
            {
                s.started = true;
                s.Call("Start");
            }
            Each(scripts, "Update");
            foreach (Routine r in routines.ToList().Where(r => routines.Contains(r) && r.Due() && !r.Next()))
            {
                routines.Remove(r);
            }
            foreach (Pending p in invokes.Where(p => p.due <= clock).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                p.owner.Call(p.method);
            }
            Each(scripts, "OnGUI");
            GUI.pressed = null;
            SceneManager.EndOfFrame();
        }

        static void Each(List<MonoBehaviour> scripts, string method)
        {
            foreach (MonoBehaviour s in scripts.Where(s => s.live && s.started))
            {
                s.Call(method);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // Set by a test to try one branch; null asks the machine.
        public static NetworkReachability? reachability;

        public static NetworkReachability internetReachability
        {
            get
            {
                // Unless reachability is set, this stub reports LAN reachability when any
                // non-loopback interface is up and never reports carrier data, unlike Unity, which
                // reports the device's actual connection.
                return reachability ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
        }

        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        /// <summary>
        /// OpenURL only prints the address here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    // Kept in memory, read from the file at first use and written by Save.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");
        static Dictionary<string, int> saved;

        public static Dictionary<string, int> values
        {
            get
            {
                if (saved == null)
                {
                    saved = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
                }
                return saved;
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host's scene builder: it makes the named scene's objects.
        public static Action<string> builder;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string active, pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            loads.Add(operation);
            return operation;
        }

        // Async loads climb 0.3 a frame to 0.9, then load; the open scene is replaced by the new one.
        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                if (op.progress >= 0.9f)
                {
                    op.isDone = true;
                    pending = op.scene;
                }
                // Progress here climbs a fixed 0.3 a frame whatever the scene, 0.3, 0.6, then 0.9,
                // and the fourth end of frame marks it done and loads it, unlike Unity, where
                // progress follows the actual loading.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
            if (pending == null)
            {
                return;
            }
            active = pending;
            pending = null;
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            loads.Clear();
            Host.invokes.Clear();
            Host.routines.Clear();
            building = true;
            builder(active);
            building = false;
            foreach (GameObject go in objects.ToList().Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    script.Wake();
                }
            }
            Console.WriteLine("Scene " + active);
        }
    }
}
