// Stand-in for the Unity player loop: runs frames (Start, FixedUpdate with the physics step,
// Invoke, Update, coroutines, LateUpdate, end of frame), draws gizmos as the editor would, and
// resets everything between play sessions. Also Time and the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(FieldInfo field, object value)> initialStatics = new List<(FieldInfo, object)>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        /// <summary>
        /// Calls a message by name on the object's class or its base classes, private ones included.
        /// </summary>
        internal static void Send(Object target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, AnyInstance | BindingFlags.DeclaredOnly);
                messages[(type, message)] = method;
            }
            if (method != null && target)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        static void Each(string message, Func<MonoBehaviour, bool> when = null)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b && b.enabled && b.gameObject.activeInHierarchy && (when == null || when(b))) Send(b, message);
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            Each("Start", b => !b.started && (b.started = true));
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
                Resume(0);
            }
            foreach (var i in invokes.ToArray())
                while (invokes.Contains(i) && Time.time >= i.due)
                {
                    if (i.repeat < 0) invokes.Remove(i);
                    i.due += i.repeat;
                    Send(i.owner, i.method);
                }
            Each("Update");
            Resume(1);
            Each("LateUpdate");
            Resume(2);
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        /// <summary>
        /// Phase 0 is after the physics step, 1 after Update, 2 at the end of the frame.
        /// </summary>
        static void Resume(int phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                bool ready = c.wait switch
                {
                    WaitForFixedUpdate _ => phase == 0,
                    WaitForEndOfFrame _ => phase == 2,
                    WaitForSeconds _ => phase == 1 && Time.time >= c.due,
                    WaitForSecondsRealtime _ => phase == 1 && Time.unscaledTime >= c.due,
                    _ => phase == 1 && c.frame < Time.frameCount,
                };
                if (ready && coroutines.Contains(c)) Advance(c);
            }
        }

        internal static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            c.due = c.wait switch
            {
                WaitForSeconds w => Time.time + w.seconds,
                WaitForSecondsRealtime w => Time.unscaledTime + w.waitTime,
                _ => 0,
            };
        }

        /// <summary>
        /// What the editor does to draw the scene view: OnDrawGizmos on every active script.
        /// </summary>
        public static void DrawGizmos() => Each("OnDrawGizmos");

        /// <summary>
        /// A new play session, as Unity's domain reload leaves it: every object gone, and every static
        /// field of the engine and of the given scripts back to its first value (lists emptied).
        /// PlayerPrefs and saved files stay, as on a device.
        /// </summary>
        public static void Reset(Assembly scripts)
        {
            if (initialStatics.Count == 0)
                foreach (var type in new[] { typeof(EngineLoop).Assembly, scripts }.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, f.GetValue(null)));
                }
            foreach (var (field, value) in initialStatics)
            {
                field.SetValue(null, value);
                if (value is IList list && !list.IsFixedSize) list.Clear();
            }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
