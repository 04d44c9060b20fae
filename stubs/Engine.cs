// Stand-in for the Unity engine: the frame loop, scenes, input and time that the engine would own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host: plays the engine's part for the example and the tests.
    /// </summary>
    public static class Engine
    {
        public static List<Action> scenes = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string methodName, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();
        internal static int frameCount;
        internal static int activeScene;
        internal static int pendingScene = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetButton(string name, bool held)
        {
            if (!held)
            {
                buttons.Remove(name);
            }
            else if (!buttons.ContainsKey(name))
            {
                buttons[name] = frameCount;
            }
        }

        public static void Frame()
        {
            foreach (var behaviour in Behaviours())
            {
                if (!behaviour.isActiveAndEnabled)
                {
                    behaviour.wasActive = false;
                }
                else if (!behaviour.wasActive)
                {
                    behaviour.wasActive = true;
                    Call(behaviour, "OnEnable", null);
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start", null);
                    }
                }
            }
            // FixedUpdate runs exactly once per Frame, just before Update, whereas Unity runs it
            // at its own fixed rate, zero or more times per frame.
            Send("FixedUpdate");
            Send("Update");
            foreach (var invoke in invokes.ToArray())
            {
                if (Due(invoke.due))
                {
                    invokes.Remove(invoke);
                    if (invoke.owner)
                    {
                        Call(invoke.owner, invoke.methodName, null);
                    }
                }
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (Due(coroutine.due) && coroutines.Contains(coroutine))
                {
                    Step(coroutine);
                }
            }
            Send("LateUpdate");
            foreach (var destroy in destroys.ToArray())
            {
                if (Due(destroy.due))
                {
                    destroys.Remove(destroy);
                    Remove(destroy.obj);
                }
            }
            if (pendingScene >= 0)
            {
                var index = pendingScene;
                pendingScene = -1;
                foreach (var gameObject in objects.ToArray())
                {
                    if (!Root(gameObject).kept)
                    {
                        Remove(gameObject);
                    }
                }
                activeScene = index;
                scenes[index]();
            }
            frameCount++;
        }

        public static void Reset()
        {
            foreach (var gameObject in objects.ToArray())
            {
                Remove(gameObject);
            }
            scenes.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            axes.Clear();
            buttons.Clear();
            frameCount = 0;
            activeScene = 0;
            pendingScene = -1;
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.owner || !coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            var wait = coroutine.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, null included, resumes the coroutine next
            // frame; Unity's WaitForEndOfFrame, WaitUntil and yielded coroutines get no wait of
            // their own here.
            coroutine.due = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
        }

        internal static void Call(Behaviour behaviour, string methodName, object value)
        {
            var type = behaviour.GetType();
            if (!methods.TryGetValue((type, methodName), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                // DoNotWrapExceptions lets an exception thrown by a script leave Frame at once,
                // skipping the rest of that frame; Unity logs such an exception and goes on with
                // the other scripts.
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        static void Send(string methodName)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled)
                {
                    Call(behaviour, methodName, null);
                }
            }
        }

        static List<Behaviour> Behaviours()
        {
            var found = new List<Behaviour>();
            foreach (var gameObject in objects)
            {
                found.AddRange(gameObject.GetComponents<Behaviour>());
            }
            return found;
        }

        static bool Due(float due)
        {
            return due <= Time.time + Time.deltaTime * 0.5f;
        }

        static GameObject Root(GameObject gameObject)
        {
            var t = gameObject.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (var child in gameObject.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            gameObject.destroyed = true;
            foreach (var c in gameObject.components)
            {
                c.destroyed = true;
            }
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return Engine.frameCount * deltaTime; }
        }

        public static float deltaTime
        {
            // Every frame lasts a fixed 0.02 s, so time is frameCount × 0.02 (50 frames give 1 s);
            // in Unity deltaTime varies with the frame rate.
            get { return 0.02f; }
        }

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return deltaTime; }
        }
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out var value) ? value : 0.0f;
        }

        public static bool GetButton(string buttonName)
        {
            return Engine.buttons.ContainsKey(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Engine.buttons.TryGetValue(buttonName, out var frame) && frame == Engine.frameCount;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Engine.scenes.Count; }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }
}
