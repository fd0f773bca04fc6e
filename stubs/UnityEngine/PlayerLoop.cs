// Stand-in for Unity's engine: the player loop, stepped one frame at a time by whoever plays the
// scene, with game time, input, the log and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// The frame rate the game runs at; a test may lower it, as a slow machine would.
        /// </summary>
        public static int framesPerSecond = 60;
        public static long frameCount;
        public static bool quit;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static double now
        {
            get { return (double)frameCount / framesPerSecond; }
        }

        /// <summary>
        /// Empties the scene and the loop, as loading a new scene does, at 60 frames a second.
        /// </summary>
        public static void Reset()
        {
            framesPerSecond = 60;
            GameObject.all.Clear();
            coroutines.Clear();
            invokes.Clear();
            frameCount = 0;
            quit = false;
            Input.mouseDown = false;
        }

        /// <summary>
        /// One frame: Awake for objects first active, Start before a script's first Update, Update on
        /// active objects, then due invokes and coroutines.
        /// </summary>
        public static void Step()
        {
            foreach (MonoBehaviour behaviour in Active().Where(b => !b.awoken))
            {
                if (!behaviour.gameObject.activeInHierarchy) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            MonoBehaviour[] active = Active().ToArray();
            foreach (MonoBehaviour behaviour in active.Where(b => !b.started))
            {
                if (!behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in active)
            {
                if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToArray())
            {
                invokes.Remove(invoke);
                Call(invoke.target, invoke.method);
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.due <= now + 1e-6).ToArray())
            {
                if (!coroutine.stopped) Resume(coroutine);
            }
            Input.mouseDown = false;
            frameCount++;
        }

        /// <summary>
        /// Runs a script's handler as Unity's event system does: an exception is printed and play goes
        /// on.
        /// </summary>
        public static void Run(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, now + delay));
        }

        /// <summary>
        /// A deactivated object loses its running coroutines.
        /// </summary>
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy))
            {
                coroutine.stopped = true;
            }
            coroutines.RemoveAll(c => c.stopped);
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            return GameObject.all.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Components()).OfType<MonoBehaviour>();
        }

        static void Resume(Coroutine coroutine)
        {
            bool running;
            try
            {
                running = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                running = false;
            }
            if (!running || coroutine.stopped)
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.due = now + (wait != null ? wait.seconds : 1.0 / framesPerSecond);
        }

        static void Call(object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Every frame here lasts exactly 1 / framesPerSecond of game time. In Unity, deltaTime
            // is the measured duration of the last frame.
            get { return 1f / PlayerLoop.framesPerSecond; }
        }

        public static float time
        {
            get { return (float)PlayerLoop.now; }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool mouseDown;

        /// <summary>
        /// Stand-in for the mouse: a left click at a screen point, seen during the next frame.
        /// </summary>
        public static void Click(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            mouseDown = true;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can ever report a press in this stub, unlike Unity, which also reports
            // buttons 1 and 2.
            return button == 0 && mouseDown;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // This stub only sets the flag that ends Run's frame loop. Unity instead closes the
            // player and ignores the call in the editor.
            PlayerLoop.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return source.Next(minInclusive, maxExclusive);
        }
    }
}
