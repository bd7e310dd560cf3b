// Stand-in for the Unity engine (the engine is not rebuilt): the frame loop. Host is the one
// host-facing class: the program that plays the engine's part runs frames, names the PlayerPrefs
// file, lays out scenes when they load and gives the OnGUI input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 1f / 30f;

        private class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        private static List<GameObject> objects = new List<GameObject>();
        private static List<Pending> invokes = new List<Pending>();
        private static List<Coroutine> routines = new List<Coroutine>();
        private static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();

        // Lays out the objects of a scene when Application.LoadLevelAsync finishes loading it.
        public static Action<string> SceneLoader;

        // What OnGUI drew in the last frame.
        public static List<string> Drawn = new List<string>();
        internal static string guiText;
        internal static string guiPressed;

        public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }

        // The next frame's OnGUI reads this text from its text field and sees this button pressed.
        public static void PressGUI(string label, string text)
        {
            guiPressed = label;
            guiText = text;
        }

        public static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            // Every frame lasts Step scaled by timeScale, so at a timeScale of 1 time advances
            // exactly 1/30 s per frame. Unity uses the real elapsed time.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (AsyncOperation op in loads.ToArray()) op.Tick();

            // One list a frame: each phase checks again that a behaviour still runs.
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
            // OnEnable runs only after every behaviour's Awake for this frame, whereas Unity calls
            // each script's OnEnable right after its own Awake.
            foreach (MonoBehaviour b in all)
            {
                bool on = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
                if (on && !b.enabledSeen) Call(b, "OnEnable");
                if (!on && b.enabledSeen) Call(b, "OnDisable");
                b.enabledSeen = on;
            }
            foreach (MonoBehaviour b in all)
            {
                if (b.started || !Running(b)) continue;
                b.started = true;
                Call(b, "Start");
            }

            // FixedUpdate runs exactly once each frame, before Update. Unity runs it as many times
            // as its fixed timestep needs, which can be none or several.
            Phase(all, "FixedUpdate");
            Phase(all, "Update");
            RunInvokes();
            RunRoutines();
            Phase(all, "LateUpdate");

            Drawn.Clear();
            Phase(all, "OnGUI");
            guiPressed = null;
            guiText = null;

            RunDestroys();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        private static bool Running(MonoBehaviour b)
        {
            return b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Phase(List<MonoBehaviour> all, string method)
        {
            foreach (MonoBehaviour b in all)
                if (b.started && Running(b)) Call(b, method);
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = Messages.Find(b.GetType(), method, 0);
            if (m == null) return;
            object result = Messages.Run(b, m, null);
            if (result is IEnumerator) StartRoutine(b, (IEnumerator)result);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            Pending p = new Pending();
            p.owner = owner;
            p.method = method;
            p.due = Time.time + time;
            p.repeat = repeat;
            invokes.Add(p);
        }

        private static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (p.due > Time.time + 0.0001f) continue;
                if (p.owner.destroyed) { invokes.Remove(p); continue; }
                if (p.repeat > 0f) p.due += p.repeat;
                else invokes.Remove(p);
                MethodInfo m = Messages.Find(p.owner.GetType(), p.method, 0);
                if (m == null) Console.WriteLine("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                else Messages.Run(p.owner, m, null);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            Advance(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        private static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (IsReady(c)) Advance(c);
                if (c.done) routines.Remove(c);
            }
        }

        private static bool IsReady(Coroutine c)
        {
            object w = c.waitFor;
            if (w is WaitForSeconds) return Time.time + 0.0001f >= c.resumeAt;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            // Any other yielded value, a Coroutine included, resumes on the next frame, whereas
            // Unity waits for a yielded Coroutine to finish.
            return true;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                c.done = true;
                return;
            }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitFor).seconds;
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time + 0.0001f) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        // A scene load destroys the objects of the scene before, but those marked DontDestroyOnLoad.
        internal static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
        }

        private static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (c is Transform) go = c.gameObject;
            else if (c != null)
            {
                // A destroyed component gets neither OnDisable nor OnDestroy here, unlike Unity.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            while (go.transform.childCount > 0) DestroyNow(go.transform.GetChild(0).gameObject);
            go.transform.SetParentLocal(null);
            foreach (Component part in go.components)
            {
                // OnDestroy is never sent here, whereas Unity sends it to each destroyed
                // behaviour.
                if (part is MonoBehaviour && ((MonoBehaviour)part).enabledSeen) Call((MonoBehaviour)part, "OnDisable");
                part.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }
}
