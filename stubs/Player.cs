// Not a Unity API: the stand-in's own class, through which the host plays the game as Unity's
// player would. The host registers each level's builder by name, loads a level, steps frames,
// and presses or releases the mouse at a screen point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool invoke;
            public double resumeAt;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string nextLevel;
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static double time;

        public static void Register(string level, Action build)
        {
            levels[level] = build;
        }

        // All in play goes, and the level's builder puts its objects in play.
        public static void Load(string level)
        {
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            levels[level]();
        }

        // Keeps a built object and its children out of play, as a template for Instantiate.
        public static GameObject Prefab(GameObject root)
        {
            foreach (var gameObject in Tree(root))
                scene.Remove(gameObject);
            return root;
        }

        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.down = true;
        }

        public static void Release()
        {
            Input.up = true;
        }

        // One frame of that many seconds: Start where not yet called, Update, the invokes and
        // coroutines that are due, then the objects destroyed and the level asked for.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            var behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours)
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (var behaviour in behaviours)
                Send(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && time + 1e-4 >= routine.resumeAt)
                    Resume(routine);
            Input.down = Input.up = false;
            foreach (var gameObject in doomed)
            {
                gameObject.transform.parent = null;
                foreach (var part in Tree(gameObject))
                {
                    scene.Remove(part);
                    routines.RemoveAll(r => r.owner.gameObject == part);
                }
            }
            doomed.Clear();
            if (nextLevel != null)
            {
                var level = nextLevel;
                nextLevel = null;
                Load(level);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(child => Tree(child.gameObject))).ToList();
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body, bool invoke)
        {
            var routine = new Routine { owner = owner, body = body, invoke = invoke };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(routine);
        }

        // InvokeRepeating as a coroutine of its own, which CancelInvoke stops.
        internal static IEnumerator Repeat(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            yield return new WaitForSeconds(delay);
            while (true)
            {
                Send(owner, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }
}
