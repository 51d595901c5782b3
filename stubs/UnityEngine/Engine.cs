// Stand-in for the Unity engine (it can't run here): the frame loop and level loading. The
// program registers its build list and the scene builder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static string[] buildList = new string[0];
        public static Action<int> sceneBuilder;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int loadedScene { get; private set; }
        public static bool quit;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static float time;
        static int askedScene = -1;

        /// <summary>
        /// Empties the scene and builds the one at this index of the build list.
        /// </summary>
        public static void Load(int index)
        {
            objects.Clear();
            coroutines.Clear();
            askedScene = -1;
            loadedScene = index;
            sceneBuilder(index);
        }

        internal static void Ask(int index, string name)
        {
            if (index < 0 || index >= buildList.Length)
            {
                MonoBehaviour.print("Scene '" + name + "' is not in the build list");
                return;
            }
            askedScene = index;
        }

        /// <summary>
        /// Calls Start on the active scripts that have not started, as the engine does before a
        /// frame's input and updates.
        /// </summary>
        public static void StartScripts()
        {
            Send(null);
        }

        /// <summary>
        /// One frame: Start before a script's first update, FixedUpdate, the physics step,
        /// Update, coroutines, LateUpdate, removal of destroyed objects, then the level asked for.
        /// </summary>
        public static void Frame()
        {
            time += deltaTime;
            Send("FixedUpdate");
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    obj.GetComponent<Rigidbody>()?.Step(deltaTime);
                }
            }
            Send("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy || coroutine.owner.gameObject.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (time >= coroutine.wakeTime && coroutines.Contains(coroutine) && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Send("LateUpdate");
            objects.RemoveAll(obj => obj.destroyed);
            Input.escape = false;
            if (askedScene >= 0)
            {
                Load(askedScene);
            }
        }

        static void Send(string message)
        {
            foreach (GameObject obj in objects.ToArray())
            {
                foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!obj.activeInHierarchy || obj.destroyed)
                    {
                        break;
                    }
                    if (!script.started)
                    {
                        script.started = true;
                        script.Call("Start");
                    }
                    if (message != null)
                    {
                        script.Call(message);
                    }
                }
            }
        }
    }
}
