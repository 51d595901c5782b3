// Stand-in for the Unity engine (it can't run here): scripts, their messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        /// <summary>
        /// Writes to the log (standard error).
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the engine resumes it after each frame's
        /// updates.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.coroutines.Remove(routine);
        }

        /// <summary>
        /// Calls a message found by name, private ones too; a script without it is passed over,
        /// and what the call throws goes to the log, as in the engine.
        /// </summary>
        internal void Call(string methodName, params object[] values)
        {
            (Type, string) key = (GetType(), methodName);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : values);
            }
            catch (TargetInvocationException error)
            {
                print(error.InnerException);
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal float wakeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            wakeTime = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
