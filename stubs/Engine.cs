// A stand-in for the Unity engine: the frame loop, the scene build list and what is on screen, as text.
// The program that plays the engine's part fills the build list, loads a scene, presses keys and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<string> fired = new List<string>();
        private static (string name, Action build)[] buildList = new (string, Action)[0];
        private static IReadOnlyDictionary<string, string> lastScreen = new Dictionary<string, string>();
        private static int sceneToLoad = -1;
        private static bool inFrame;
        private static bool building;

        internal static double time;
        internal static long frame;
        internal static Scene activeScene;

        public static void SetBuildList(params (string name, Action build)[] scenes) => buildList = scenes;

        public static void SetField(object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Declared);
                if (info != null && (info.IsPublic || info.IsDefined(typeof(SerializeField))))
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
            Frame();
        }

        /// <summary>
        /// What is shown: each shown object by its path, and its text, sprite, colour and x scale as "path.text" and so on.
        /// </summary>
        public static IReadOnlyDictionary<string, string> Screen
        {
            get
            {
                SortedDictionary<string, string> screen = new SortedDictionary<string, string>(StringComparer.Ordinal);
                foreach (GameObject shown in objects.Where(o => o.activeInHierarchy))
                {
                    string path = PathOf(shown);
                    screen[path] = "shown";
                    foreach (Component component in shown.components)
                    {
                        switch (component)
                        {
                            case Text text:
                                screen[path + ".text"] = text.text;
                                break;
                            case TextMeshProUGUI text:
                                screen[path + ".text"] = text.text;
                                screen[path + ".colour"] = Describe(text.color);
                                break;
                            case Image image:
                                screen[path + ".sprite"] = image.sprite?.name ?? "none";
                                screen[path + ".colour"] = Describe(image.color);
                                break;
                            case SpriteRenderer renderer:
                                screen[path + ".sprite"] = renderer.sprite?.name ?? "none";
                                break;
                            case Transform transform when transform.scaled:
                                screen[path + ".scale"] = transform.localScale.x.ToString("0.###", CultureInfo.InvariantCulture);
                                break;
                        }
                    }
                }
                return screen;
            }
        }

        /// <summary>
        /// The animation triggers fired and what changed on screen since the last call.
        /// </summary>
        public static List<string> Changes()
        {
            List<string> changes = new List<string>(fired);
            fired.Clear();
            IReadOnlyDictionary<string, string> screen = Screen;
            foreach (string path in lastScreen.Keys.Where(k => !k.Contains('.') && !screen.ContainsKey(k)))
            {
                int slash = path.LastIndexOf('/');
                if (slash < 0 || screen.ContainsKey(path.Substring(0, slash)))
                {
                    changes.Add(path + " hidden");
                }
            }
            foreach (KeyValuePair<string, string> entry in screen)
            {
                if (!lastScreen.TryGetValue(entry.Key, out string old) || old != entry.Value)
                {
                    changes.Add(entry.Key.Contains('.') ? entry.Key + " = " + entry.Value : entry.Key + " shown");
                }
            }
            lastScreen = screen;
            return changes;
        }

        internal static bool IsDown(KeyCode key) => keysDown.Contains(key);

        internal static int IndexOf(string sceneName) => Array.FindIndex(buildList, s => s.name == sceneName);

        internal static void Register(GameObject created) => objects.Add(created);

        internal static T FindObjectOfType<T>() where T : Object =>
            objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal static void Fire(Animator animator, string trigger) => fired.Add(PathOf(animator.gameObject) + " fires " + trigger);

        /// <summary>
        /// Outside a frame the scene loads at once, inside one it waits for the frame's end.
        /// Unity's LoadScene loads it in the next frame in both cases.
        /// </summary>
        internal static void RequestLoad(int index)
        {
            sceneToLoad = index;
            if (!inFrame)
            {
                Load();
            }
        }

        internal static Coroutine StartRoutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            routines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Only Awake is called, from scene load, SetActive and AddComponent. This stub never calls
        /// OnEnable, which Unity calls on each enabled behaviour when its object becomes active.
        /// </summary>
        internal static void Awaken(GameObject shown)
        {
            if (building || !shown.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in shown.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            for (int i = 0; i < shown.transform.childCount; i++)
            {
                Awaken(shown.transform.GetChild(i).gameObject);
            }
        }

        private static void Frame()
        {
            inFrame = true;
            frame++;
            time += frameTime;
            // Every frame here lasts exactly 1/60 s, while Unity's deltaTime follows the real
            // frame time.
            Time.deltaTime = frameTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine routine in routines.ToList().Where(r => r.due))
            {
                routine.Step();
            }
            routines.RemoveAll(r => r.done);
            keysDown.Clear();
            inFrame = false;
            if (sceneToLoad >= 0)
            {
                Load();
            }
        }

        private static void Load()
        {
            objects.Clear();
            routines.Clear();
            activeScene = new Scene { name = buildList[sceneToLoad].name, buildIndex = sceneToLoad };
            building = true;
            buildList[sceneToLoad].build();
            building = false;
            sceneToLoad = -1;
            foreach (GameObject created in objects.ToList())
            {
                Awaken(created);
            }
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, Declared, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        // The return value is dropped. An IEnumerator Start, which Unity runs as a
                        // coroutine, never has its body run here.
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.Error.WriteLine(e.InnerException);
                    }
                    return;
                }
            }
        }

        private static string PathOf(GameObject shown)
        {
            Transform parent = shown.transform.parent;
            return parent == null ? shown.name : PathOf(parent.gameObject) + "/" + shown.name;
        }

        private static string Describe(Color color)
        {
            float[] parts = { color.r, color.g, color.b };
            return "(" + string.Join(", ", parts.Select(p => Math.Clamp(p, 0, 1).ToString("0.##", CultureInfo.InvariantCulture))) + ")";
        }
    }
}
