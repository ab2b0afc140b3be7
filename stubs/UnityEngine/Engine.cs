// Stand-in for Unity's engine (UnityEngine), not rebuilt: the player loop, the part the host drives.
// Each Frame runs Start and Update, then coroutines, then the frame's scene load and destroys.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public int frame;
            public double until;
        }

        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static double time;

        /// <summary>Runs one frame that lasts step seconds of unscaled time.</summary>
        public static void Frame(float step)
        {
            DestroyNow();
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.unscaledTime += step;
            time += Time.deltaTime;

            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Only Start and Update are called each frame; Unity also calls FixedUpdate and
            // LateUpdate, which no script gets here.
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b)))
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null) routines.Remove(r);
                else if (routines.Contains(r) && Time.frameCount > r.frame && time >= r.until) Resume(r);
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying) source.time += step;
            }

            SceneManager.Load();
            DestroyNow();
        }

        // Destroys asked for between frames, as when a scene's objects wake, are done before the next.
        private static void DestroyNow()
        {
            destroying.ToList().ForEach(Kill);
            destroying.Clear();
        }

        /// <summary>A new launch: every object is gone and the stand-ins' state is as at start.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Kill);
            DestroyNow();
            routines.Clear();
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledTime = 0;
            time = 0;
            PlayerPrefs.prefs = null;
            SceneManager.Reset();
            Application.Reset();
            Social.Active = null;
            Screen.SetResolution(1280, 720, false);
            Rewired.ReInput.players = new Rewired.ReInput.PlayerHelper();
        }

        private static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;

        /// <summary>
        /// No OnDestroy is called here, and children under a destroyed object's transform are left
        /// in place; Unity calls a script's OnDestroy when it is destroyed and destroys children
        /// with their parent.
        /// </summary>
        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject o)
            {
                objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        internal static void Call(Component target, string methodName, params object[] args)
        {
            target.GetType().GetMethod(methodName, Methods)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName)
        {
            IEnumerator steps = (IEnumerator)owner.GetType().GetMethod(methodName, Methods).Invoke(owner, null);
            Routine r = new Routine { owner = owner, name = methodName, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && r.name == methodName);
        }

        // WaitForSeconds waits scaled time; anything else yielded waits one frame.
        private static void Resume(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = Time.frameCount;
            r.until = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string active = "", next;

        /// <summary>Raised once a scene load has destroyed the old objects: the host builds the new scene's.</summary>
        public static event System.Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName) => next = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Load()
        {
            if (next == null) return;
            active = next;
            next = null;
            Engine.objects.Where(o => !o.kept).ToList().ForEach(Engine.Kill);
            sceneLoaded?.Invoke(GetActiveScene());
        }

        internal static void Reset()
        {
            active = "";
            next = null;
            sceneLoaded = null;
        }
    }
}
