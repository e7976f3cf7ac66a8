// Stand-in for the Unity engine, not the engine: the frame loop, time, input, camera, 2D point
// tests and scene loading that the game's scripts call, and the static class Engine through which
// a host registers scenes, sets the input and runs frames. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static (int index, string name, Action build)? sceneToLoad;
        static double clock;
        static int frame;
        static double fixedClock;

        public static readonly List<Object> assets = new List<Object>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void AddScene(int index, string name, Action build)
        {
            scenes.Add((index, name, build));
        }

        internal static void LoadScene(Predicate<(int index, string name, Action build)> match, string scene)
        {
            int i = scenes.FindIndex(match);
            if (i < 0)
                Console.WriteLine("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
            else
                sceneToLoad = scenes[i];
        }

        public static void SetMouse(Vector3 screenPosition, bool down, bool held, bool up)
        {
            Input.mousePosition = screenPosition;
            Input.mouseDown = down;
            Input.mouseHeld = held;
            Input.mouseUp = up;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
        }

        /// <summary>
        /// One frame: Start for new scripts, FixedUpdate for each 0.02 s of scaled time, Update,
        /// coroutines, then what was destroyed or loaded during the frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            while (fixedClock + Time.fixedDeltaTime <= clock + 1e-9)
            {
                fixedClock += Time.fixedDeltaTime;
                foreach (MonoBehaviour script in Scripts())
                    if (script.started)
                        Call(script, "FixedUpdate");
            }
            foreach (MonoBehaviour script in Scripts())
                if (script.started)
                    Call(script, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.resumeFrame <= frame && coroutine.resumeAt <= clock + 1e-9)
                    Resume(coroutine);
            }
            foreach (GameObject o in toDestroy)
            {
                o.transform.parent = null;
                MarkDestroyed(o.transform);
            }
            toDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
            if (sceneToLoad != null)
            {
                objects.Clear();
                coroutines.Clear();
                sceneToLoad.Value.build();
                Console.WriteLine("Scene: " + sceneToLoad.Value.name);
                sceneToLoad = null;
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy)
                    foreach (Component component in o.components)
                        if (component is MonoBehaviour script)
                            scripts.Add(script);
            }
            return scripts;
        }

        internal static void Resume(Coroutine coroutine)
        {
            coroutine.resumeFrame = frame + 1;
            if (!coroutine.routine.MoveNext())
                coroutines.Remove(coroutine);
            else
                coroutine.resumeAt = clock + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        /// <summary>
        /// Calls a script's method by name, private or not, as Unity does; false if it has none.
        /// </summary>
        internal static bool Call(Component component, string name)
        {
            (Type, string) key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(component, null);
            return method != null;
        }

        internal static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed here; destroying a component does nothing, unlike
            // Unity, which removes the component.
            if (obj is GameObject o)
                toDestroy.Add(o);
        }

        static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            for (int i = 0; i < t.childCount; i++)
                MarkDestroyed(t.GetChild(i));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Engine.Frame sets this to timeScale/60 each frame, so frames always last one sixtieth of
        /// a second here, while Unity measures the real frame time.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is fixed at 0.02 and read-only here, while Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Only these two keys exist in this stub.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool mouseDown;
        internal static bool mouseHeld;
        internal static bool mouseUp;
        internal static KeyCode keyDown;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can ever be down here; Unity reports the other mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    /// <summary>
    /// Orthographic, size 5, on a 1920×1080 screen.
    /// </summary>
    public class Camera : Component
    {
        public enum MonoOrStereoscopicEye { Left, Right, Mono }

        const float pixelsPerUnit = 1080 / 10f;

        public static Camera main
        {
            get { return Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position, MonoOrStereoscopicEye eye)
        {
            return transform.position + new Vector3((position.x - 960) / pixelsPerUnit, (position.y - 540) / pixelsPerUnit, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x * pixelsPerUnit + 960, p.y * pixelsPerUnit + 540, p.z);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only BoxCollider2D is tested, by its axis-aligned box with rotation and scale ignored,
        /// and the first hit in object order is returned; Unity tests every 2D collider shape.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            Collider2D[] hits = OverlapPointAll(point, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject o in Engine.objects)
            {
                BoxCollider2D box = o.GetComponent<BoxCollider2D>();
                if (box == null || !o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0)
                    continue;
                Vector2 centre = (Vector2)o.transform.position + box.offset;
                if (Math.Abs(point.x - centre.x) <= box.size.x / 2 && Math.Abs(point.y - centre.y) <= box.size.y / 2)
                    hits.Add(box);
            }
            return hits.ToArray();
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
        public int sortingOrder;
    }

    public class AudioSource : Component
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
