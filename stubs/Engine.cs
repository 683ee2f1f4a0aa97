// Stand-in for Unity's player loop: a fixed step of Time.deltaTime, Start before the first Update,
// FixedUpdate, plain physics, Update, Invoke, coroutines and tweens, Destroy at the end of the frame.
// Engine.Step/Run is the one entry the host uses to advance the game; Engine.Reset empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; public int frame; }
        internal class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int version, frame;
        static int cachedVersion = -1;
        static List<GameObject> cached;

        public static void Reset()
        {
            roots.Clear(); toDestroy.Clear(); invokes.Clear(); routines.Clear(); Physics.contacts.Clear();
            DG.Tweening.ShortcutExtensions.tweens.Clear();
            frame = 0; version++;
            Time.time = 0;
            Random.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        public static void Run(float seconds) => Step((int)Math.Round(seconds / Time.deltaTime));

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            DestroyPending();
            frame++;
            Time.time = (float)(frame * (double)Time.deltaTime);
            var behaviours = Active<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b))) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
            // several times per frame, depending on the fixed timestep.
            foreach (var b in behaviours.Where(Live)) Call(b, "FixedUpdate");
            Physics.Step();
            foreach (var b in behaviours.Where(Live)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time + 0.0001f).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.time += i.rate;
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (var r in routines.Where(r => r.frame < frame && r.until <= Time.time + 0.0001f).ToList())
                if (routines.Remove(r) && r.owner.gameObject.activeInHierarchy) Resume(r);
            DG.Tweening.ShortcutExtensions.Update();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.frame = frame;
            // Any yielded value other than WaitForSeconds, including a nested coroutine, resumes
            // next frame here; Unity waits for a yielded coroutine to finish and runs
            // WaitForFixedUpdate and WaitForEndOfFrame at their own points.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy call here, unlike Unity, which calls
        /// both.
        /// </summary>
        static void DestroyPending()
        {
            foreach (Object o in toDestroy.ToList())
            {
                if (o is GameObject go)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    roots.Remove(go);
                    foreach (GameObject g in Tree(go)) foreach (Component c in g.components) c.destroyed = true;
                    foreach (GameObject g in Tree(go)) g.destroyed = true;
                }
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                o.destroyed = true;
            }
            if (toDestroy.Count > 0) version++;
            toDestroy.Clear();
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        // The active objects of the scene, parents before children, in the order they were made.
        internal static List<GameObject> Objects()
        {
            if (cachedVersion != version)
            {
                cached = new List<GameObject>();
                foreach (GameObject root in roots.ToList()) Collect(root, cached);
                cachedVersion = version;
            }
            return cached;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        internal static IEnumerable<T> Active<T>() => Objects().ToList().SelectMany(g => g.components.OfType<T>().ToList());

        // Awake and OnEnable when an object becomes active in the hierarchy; OnDisable and the end of
        // its coroutines when it stops being so.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (go.activeInHierarchy != active) return;
                Activate(c, active);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void Activate(Component c, bool active)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (active)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled) Call(mb, "OnEnable");
            }
            else
            {
                if (mb.enabled) Call(mb, "OnDisable");
                routines.RemoveAll(r => r.owner == mb);
            }
        }

        // Calls a method by name, private ones included, with no parameter or with the one value given.
        internal static void Call(MonoBehaviour target, string name, object value = null)
        {
            int count = value == null ? 0 : 1;
            var key = (target.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[key] = method;
            }
            if (method == null) return;
            // A message such as Start declared as returning IEnumerator only builds its enumerator
            // here and never runs its body, whereas Unity runs such a Start as a coroutine.
            try { method.Invoke(target, count == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
