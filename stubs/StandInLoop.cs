// Stand-in for the Unity engine: the player loop. StandInLoop is not a Unity name: it is the
// stand-in's own handle that lets the host run frames, keep prefabs out of the scene and read an
// Animator's state. Time, coroutines, Debug and Application are Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandInLoop
    {
        public const float FrameTime = 0.02f;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string methodName;
            public float due;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour behaviour;
            public IEnumerator steps;
            public float due;
        }

        /// <summary>Takes the object out of the scene: it gets no life-cycle calls, and Instantiate clones it in.</summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
            return gameObject;
        }

        /// <summary>What the host shows of an Animator: the state it entered and the parameters set (the controller is art).</summary>
        public static string Describe(Animator animator) =>
            "state \"" + animator.state + "\"" + string.Concat(animator.parameters.OrderBy(p => p.Key)
                .Select(p => ", " + p.Key + " " + (p.Value is float f ? f.ToString("F2", CultureInfo.InvariantCulture) : p.Value)));

        public static void RunSeconds(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                Wake(behaviour);
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Physics steps once per frame with a full FrameTime whenever time runs, unlike Unity,
            // which runs FixedUpdate as often as the scaled time has passed, so at a time scale of
            // 0.5 it steps every other frame.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = FrameTime;
                CallAll("FixedUpdate");
                foreach (Rigidbody body in Active<Rigidbody>().ToList())
                {
                    body.Simulate();
                }
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            CallAll("Update");
            foreach (AI.NavMeshAgent agent in Active<AI.NavMeshAgent>().Where(a => a.enabled).ToList())
            {
                agent.Step();
            }
            RunDueRoutines();
            foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time && Runs(i.behaviour)).ToList())
            {
                invocation.due += invocation.rate;
                Call(invocation.behaviour, invocation.methodName);
            }
            CallAll("LateUpdate");
            foreach (Object doomed in pendingDestroys.ToList())
            {
                DestroyNow(doomed);
            }
            pendingDestroys.Clear();
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static IEnumerable<T> Active<T>() =>
            scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        static bool Runs(MonoBehaviour behaviour) =>
            !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy && scene.Contains(behaviour.gameObject);

        static void CallAll(string methodName)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.started).ToList())
            {
                if (Runs(behaviour))
                {
                    Call(behaviour, methodName);
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
            if (behaviour.enabled)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static MethodInfo Method(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                        .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                }
                methods[(type, methodName)] = method;
            }
            return method;
        }

        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = Method(behaviour.GetType(), methodName);
            if (method != null && method.GetParameters().Length == 0)
            {
                // A message written as an iterator, such as IEnumerator Start, only has its
                // enumerator made and dropped here, so none of its body runs, whereas Unity runs
                // it as a coroutine.
                Invoke(behaviour, method, null);
            }
        }

        /// <summary>An exception in a script is logged, and the caller goes on, as in Unity.</summary>
        internal static void Invoke(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void ChangeActivation(GameObject gameObject, bool active)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled))
            {
                Call(behaviour, active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in gameObject.transform.children.Where(c => c.gameObject.activeInHierarchy == active))
            {
                ChangeActivation(child.gameObject, active);
            }
        }

        /// <summary>Ends the object at once: OnDisable first, then it counts as null.</summary>
        internal static void DestroyNow(Object doomed)
        {
            if (doomed.destroyed)
            {
                return;
            }
            if (doomed is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject.components.Skip(1).ToList())
                {
                    DestroyNow(component);
                }
                gameObject.transform.SetParent(null, false);
                gameObject.transform.destroyed = true;
                scene.Remove(gameObject);
            }
            else if (doomed is Component component)
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled && component.gameObject.activeInHierarchy)
                {
                    // OnDestroy is not called here, unlike Unity, which calls it after OnDisable.
                    Call(behaviour, "OnDisable");
                }
                component.gameObject.components.Remove(component);
            }
            doomed.destroyed = true;
        }

        /// <summary>Runs the routine up to its first yield at once, as Unity does.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour behaviour, IEnumerator steps)
        {
            Routine routine = new Routine { behaviour = behaviour, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
            return new Coroutine();
        }

        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            // Any yielded value but WaitForSeconds, even a nested coroutine, resumes on the next
            // frame here, whereas Unity waits for such a value to finish.
            routine.due = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
            return true;
        }

        static void RunDueRoutines()
        {
            routines.RemoveAll(r => r.behaviour.destroyed || !scene.Contains(r.behaviour.gameObject));
            // A routine here pauses while its behaviour is disabled or its object is inactive, and
            // goes on later. Unity keeps it running while the behaviour is disabled and stops it
            // for good when the object is deactivated.
            foreach (Routine routine in routines.Where(r => r.due <= Time.time && Runs(r.behaviour)).ToList())
            {
                if (!Step(routine))
                {
                    routines.Remove(routine);
                }
            }
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void print(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
