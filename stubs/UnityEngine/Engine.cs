// Stand-in for the Unity player loop: the host (example/) registers the scenes it builds in code,
// loads them and steps frames; each frame runs Start, Update and the coroutines, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// In this stub every stepped frame lasts exactly 1/60 s, whereas Unity sets deltaTime from
        /// the real frame time.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static string _pendingScene;
        private static AsyncOperation _pendingOperation;
        private static bool _inFrame;

        internal static List<GameObject> Roots = new List<GameObject>();
        internal static bool Loading;

        /// <summary>What Debug.Log printed, for the tests to read.</summary>
        public static readonly List<string> Log = new List<string>();

        public static string SceneName { get; private set; }

        public static void AddScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>Builds the scene with every Awake held back, then wakes what is active, as a scene load does.</summary>
        public static void LoadScene(string name)
        {
            if (_inFrame) LoadAtFrameEnd(name, null);
            else Load(name, null);
        }

        internal static void LoadAtFrameEnd(string name, AsyncOperation operation)
        {
            _pendingScene = name;
            _pendingOperation = operation;
        }

        private static void Load(string name, AsyncOperation operation)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            Roots = new List<GameObject>();
            _coroutines.Clear();
            SceneName = name;
            Loading = true;
            try
            {
                _scenes[name]();
            }
            finally
            {
                Loading = false;
            }
            foreach (var root in Roots.ToArray())
            {
                if (root.activeSelf) root.Propagate(true);
            }
            if (operation != null) operation.Finish();
            Debug.Log("Scene " + name + " loaded");
        }

        /// <summary>Every component of that type on an object active in the scene.</summary>
        public static IEnumerable<T> Active<T>()
        {
            return All().Where(a => a.activeInHierarchy).SelectMany(a => a.Components.OfType<T>());
        }

        /// <summary>The object of that name, an active one first.</summary>
        public static GameObject Find(string name)
        {
            var found = All().Where(a => a.name == name);
            return found.FirstOrDefault(a => a.activeInHierarchy) ?? found.FirstOrDefault();
        }

        private static IEnumerable<GameObject> All()
        {
            var stack = new Stack<Transform>(Roots.Select(a => a.transform).Reverse());
            while (stack.Count > 0)
            {
                var transform = stack.Pop();
                yield return transform.gameObject;
                for (var i = transform.Children.Count - 1; i >= 0; i--) stack.Push(transform.Children[i]);
            }
        }

        public static void Step(int frames)
        {
            for (var frame = 0; frame < frames; frame++)
            {
                Time.Advance(FrameTime);
                _inFrame = true;
                try
                {
                    foreach (var behaviour in Active<MonoBehaviour>().ToArray())
                    {
                        if (!behaviour.Started && behaviour.gameObject.activeInHierarchy)
                        {
                            behaviour.Started = true;
                            behaviour.Call("Start");
                        }
                    }
                    foreach (var behaviour in Active<MonoBehaviour>().ToArray())
                    {
                        if (behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
                    }
                    foreach (var coroutine in _coroutines.ToArray())
                    {
                        if (_coroutines.Contains(coroutine) && coroutine.Ready && !coroutine.MoveNext())
                        {
                            _coroutines.Remove(coroutine);
                        }
                    }
                }
                finally
                {
                    _inFrame = false;
                }
                if (_pendingScene != null)
                {
                    var scene = _pendingScene;
                    _pendingScene = null;
                    Load(scene, _pendingOperation);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (coroutine.MoveNext()) _coroutines.Add(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            _coroutines.RemoveAll(a => a.Owner == owner);
        }
    }

    /// <summary>A routine that runs to its next yield each time what it waits for is over.</summary>
    public sealed class Coroutine
    {
        private readonly IEnumerator _routine;
        private int _frame;
        private float _until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal MonoBehaviour Owner { get; private set; }

        internal bool Ready
        {
            get
            {
                var wait = _routine.Current;
                if (wait is WaitForSeconds) return Time.time >= _until;
                if (wait is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= _until;
                if (wait is WaitForEndOfFrame) return true;
                if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
                return Time.frameCount > _frame;
            }
        }

        internal bool MoveNext()
        {
            if (!_routine.MoveNext()) return false;
            _frame = Time.frameCount;
            var seconds = _routine.Current as WaitForSeconds;
            if (seconds != null) _until = Time.time + seconds.Seconds;
            var realtime = _routine.Current as WaitForSecondsRealtime;
            if (realtime != null) _until = Time.realtimeSinceStartup + realtime.Seconds;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float Seconds;

        public WaitForSecondsRealtime(float time)
        {
            Seconds = time;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        public bool isDone { get; private set; }

        public float progress { get; private set; }

        /// <summary>
        /// This stub stores allowSceneActivation but never reads it, and it starts false. In Unity
        /// it starts true, and setting it false holds the load at 0.9 progress without activating
        /// the scene.
        /// </summary>
        public bool allowSceneActivation { get; set; }

        internal AsyncOperation()
        {
            progress = 0.9f;
        }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        /// <summary>
        /// Time.time and frameCount are internal here, so game code can't read them, while both are
        /// public in Unity.
        /// </summary>
        internal static float time { get; private set; }

        internal static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = unscaledDeltaTime = step;
            time += step;
            realtimeSinceStartup += step;
            frameCount++;
        }
    }
}
