// Stand-in for Unity's engine (UnityEngine): the player loop that the host drives, with Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own driver, not part of Unity: it keeps the live objects and does the Unity
    /// player's part. Step(dt) runs one frame: time, pending Starts, 2D triggers, Update, coroutines,
    /// then the destroys asked for; Touch presses or releases mouse button 0 for the next frame;
    /// Unload destroys everything and resets time, input, Random and PlayerPrefs' cache.
    /// Messages (Awake, OnEnable, Start, Update, ...) are found by name on the most-derived class that
    /// declares one; an exception thrown by one is not caught.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        static readonly List<Component> s_starts = new List<Component>();
        static readonly List<Coroutine> s_routines = new List<Coroutine>();
        static readonly List<Object> s_destroys = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static int s_serial;

        public static void Step(float dt)
        {
            Time.Advance(dt);
            RunStarts();
            Physics2D.Simulate();
            // Only Update is sent here. Unity also calls FixedUpdate and LateUpdate each frame,
            // and this loop never does.
            foreach (Component c in Components.ToArray())
            {
                if (c._live && c._started)
                {
                    Send(c, "Update");
                }
            }
            RunRoutines();
            RunDestroys();
            Input.EndFrame();
        }

        public static void Touch(bool down)
        {
            Input.Press(down);
        }

        public static void Unload()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go._destroyed && go.transform._parent == null)
                {
                    DestroyTree(go);
                }
            }
            Objects.Clear();
            Components.Clear();
            s_starts.Clear();
            s_routines.Clear();
            s_destroys.Clear();
            Physics2D.Reset();
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            PlayerPrefs.Forget();
            SceneManager.lastLoadedScene = null;
        }

        internal static void Register(Component c)
        {
            c._serial = ++s_serial;
            Components.Add(c);
        }

        /// <summary>
        /// Brings a component's messages in line with its state: Awake the first time its object is
        /// active in the hierarchy, then OnEnable or OnDisable as it goes live (active in the
        /// hierarchy) or not; going live the first time queues its Start.
        /// </summary>
        internal static void Sync(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (!c._awake && c._gameObject.activeInHierarchy)
            {
                c._awake = true;
                Send(c, "Awake");
            }
            bool live = c._gameObject.activeInHierarchy;
            if (live == c._live)
            {
                return;
            }
            c._live = live;
            if (live)
            {
                Send(c, "OnEnable");
                if (!c._started && !c._startQueued)
                {
                    c._startQueued = true;
                    s_starts.Add(c);
                }
            }
            else
            {
                Send(c, "OnDisable");
            }
        }

        /// <summary>
        /// Called when go became active or inactive in the hierarchy; deactivation stops coroutines.
        /// </summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go._components.ToArray())
            {
                Sync(c);
                if (!active && c is MonoBehaviour mb)
                {
                    StopRoutines(mb);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    Propagate(child.gameObject, active);
                }
            }
        }

        internal static object Send(Component c, string message, object arg = null)
        {
            MethodInfo method = Find(c.GetType(), message);
            if (method == null)
            {
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
            // An exception from the message leaves Send and stops whatever called it, Step
            // included. Unity logs a script's exception and goes on calling the other scripts.
            return method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!s_methods.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
            {
                s_methods[type] = byName = new Dictionary<string, MethodInfo>();
            }
            if (byName.TryGetValue(name, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            return byName[name] = found;
        }

        /// <summary>
        /// In creation order; a Start that returns IEnumerator runs as a coroutine.
        /// </summary>
        static void RunStarts()
        {
            while (s_starts.Count > 0)
            {
                Component[] batch = s_starts.ToArray();
                s_starts.Clear();
                Array.Sort(batch, (a, b) => a._serial.CompareTo(b._serial));
                foreach (Component c in batch)
                {
                    c._startQueued = false;
                    if (!c._live || c._started)
                    {
                        continue;
                    }
                    c._started = true;
                    if (Send(c, "Start") is IEnumerator routine && c is MonoBehaviour mb)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_routines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_routines)
            {
                if (ReferenceEquals(co._owner, owner))
                {
                    co._done = true;
                }
            }
        }

        /// <summary>
        /// One step of the routine. WaitForSeconds waits scaled time; a Coroutine waits for it to end;
        /// anything else (null, WaitForEndOfFrame) waits for the next frame.
        /// </summary>
        static void Resume(Coroutine co)
        {
            co._frame = Time.frameCount;
            co._waitUntil = 0f;
            co._waitFor = null;
            bool more = false;
            // An exception from MoveNext marks the routine done and goes on to the caller. Unity
            // would log it and carry on with the frame.
            try
            {
                more = co._routine.MoveNext();
            }
            finally
            {
                if (!more)
                {
                    co._done = true;
                }
            }
            if (more)
            {
                object current = co._routine.Current;
                // WaitForEndOfFrame resumes on the next frame here, while Unity resumes it at the
                // end of the same frame.
                if (current is WaitForSeconds wait)
                {
                    co._waitUntil = Time.time + wait._seconds;
                }
                // A yielded IEnumerator, such as a nested routine, only waits a frame here and is
                // never run. Unity runs it and waits until it finishes.
                co._waitFor = current as Coroutine;
            }
        }

        static void RunRoutines()
        {
            foreach (Coroutine co in s_routines.ToArray())
            {
                if (co._done)
                {
                    continue;
                }
                if (co._owner._destroyed || !co._owner.gameObject.activeInHierarchy)
                {
                    co._done = true;
                    continue;
                }
                if (co._frame < Time.frameCount && Time.time >= co._waitUntil && (co._waitFor == null || co._waitFor._done))
                {
                    Resume(co);
                }
            }
            s_routines.RemoveAll(co => co._done);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null)
            {
                s_destroys.Add(obj);
            }
        }

        static void RunDestroys()
        {
            if (s_destroys.Count == 0)
            {
                return;
            }
            while (s_destroys.Count > 0)
            {
                Object[] batch = s_destroys.ToArray();
                s_destroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
            Components.RemoveAll(c => c._destroyed);
            Objects.RemoveAll(go => go._destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.transform._parent?._children.Remove(go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                Retire(c);
                c._gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform._children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go._components.ToArray())
            {
                Retire(c);
            }
            go._destroyed = true;
        }

        /// <summary>
        /// OnDisable if live, OnDestroy if it had woken.
        /// </summary>
        static void Retire(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c._live)
            {
                c._live = false;
                Send(c, "OnDisable");
            }
            if (c._awake)
            {
                Send(c, "OnDestroy");
            }
            c._destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb);
            }
        }
    }

    public static class Time
    {
        static double s_time;
        static double s_unscaledTime;
        static double s_realtime;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)s_time;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float realtimeSinceStartup => (float)s_realtime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime has no cap here, while Unity keeps it at or below Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_unscaledTime += dt;
            // realtimeSinceStartup moves on only by Step's dt here, while Unity's follows the real
            // clock.
            s_realtime += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = s_realtime = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Only mouse button 0, pressed and released through Engine.Touch.
    /// </summary>
    public static class Input
    {
        static bool s_held;
        static bool s_down;
        static bool s_up;

        /// <summary>
        /// Any button other than 0 always answers false here, while Unity reports the other mouse
        /// buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_up;

        internal static void Press(bool down)
        {
            if (down != s_held)
            {
                s_held = down;
                s_down |= down;
                s_up |= !down;
            }
        }

        internal static void EndFrame()
        {
            s_down = false;
            s_up = false;
        }

        internal static void Reset()
        {
            s_held = s_down = s_up = false;
        }
    }
}
