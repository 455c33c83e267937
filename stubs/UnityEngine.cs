// Stand-in for the Unity engine (UnityEngine): the object hierarchy, the MonoBehaviour lifecycle run by
// PlayerLoop.Step, Resources with blank prefab placeholders, and the small runtime types the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static void Destroy(Object obj) { PlayerLoop.doomed.Add(obj); }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        /// <summary>A copy is built anew from the original's name and component types, blank like a prefab placeholder.</summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject copy = Resources.Build(source.name, source.blueprint ?? source.components.Select(c => c.GetType()).Where(t => t != typeof(Transform)).ToArray(), parent, source.activeSelf);
            // Unity names a clone after its original with "(Clone)" added and copies its field
            // values, children and position; here the copy keeps the same name, so GameObject.Find
            // may match the original first.
            return original is Component ? copy.GetComponent(original.GetType()) as T : copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Type[] blueprint;
        internal bool blank, asset;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        /// <summary>
        /// Only Awake is run here; Unity also calls OnEnable when an object becomes active and
        /// OnDisable when it stops, and this stub calls neither.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy)
                PlayerLoop.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                PlayerLoop.Awake(component);
            return component;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        /// <summary>A blank placeholder child gets the asked-for component on first reach.</summary>
        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(type.IsInstanceOfType);
            return found == null && blank && !type.IsAbstract ? AddComponent(type) : found;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    // Stops at the first component with the method; Unity calls it on every
                    // component of the object that has one.
                    return;
                }
            }
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Unity also reads a slash-separated hierarchy path; here only an exact name matches,
        /// giving the first active object made with it.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        /// <summary>
        /// Sums local positions only; Unity also applies each parent's rotation and scale.
        /// </summary>
        public Vector3 position => parentTransform == null ? localPosition : parentTransform.position + localPosition;
        public int childCount => children.Count;

        /// <summary>
        /// Keeps localPosition, so the world position follows the new parent; Unity's
        /// SetParent(parent) keeps the world position and changes localPosition.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (gameObject.activeInHierarchy)
                PlayerLoop.Wake(gameObject);
        }

        /// <summary>On a blank placeholder a missing child is made blank on first reach.</summary>
        public Transform Find(string childName)
        {
            Transform child = children.FirstOrDefault(c => c.name == childName);
            return child ?? (gameObject.blank ? Resources.Build(childName, Type.EmptyTypes, this).transform : null);
        }

        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child; a blank object here instead grows
            // children named after itself plus their index.
            while (gameObject.blank && children.Count <= index)
                Resources.Build(name + children.Count, Type.EmptyTypes, this);
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                PlayerLoop.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            // Any other yield, WaitForEndOfFrame or a nested Coroutine included, resumes at the
            // next frame's coroutine pass; Unity resumes WaitForEndOfFrame at the end of the same
            // frame and waits for a yielded Coroutine to finish.
            wait = (routine.Current as WaitForSeconds)?.seconds ?? 0f;
            return true;
        }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { }
    public class Collider2D : Component { }
    public class Animator : Behaviour { }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => PlayerLoop.Components(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>
        /// Unity casts the ray through the screen point from the camera's view; here the screen
        /// position is taken as the direction unchanged.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position, direction = position };

        /// <summary>The camera draws world units as pixels from its own position.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>There is no geometry: the ray hits the first active collider in the scene.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = PlayerLoop.Components(typeof(Collider)).Cast<Collider>().FirstOrDefault() };
            return hit.collider != null;
        }
    }

    /// <summary>
    /// Equality is exact per component, unlike Unity's Vector3 ==, which treats vectors within a
    /// tiny distance as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
    }

    public static class Input
    {
        internal static bool pressed;
        public static Vector3 mousePosition;

        /// <summary>The host presses the first button for the next frame.</summary>
        public static void Press() { pressed = true; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Screen
    {
        public static int width = 720, height = 1280, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android here; Unity reports the platform the player really runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool runInBackground;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cannon-game");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        /// <summary>
        /// Prints the message only; Unity logs the exception's type and stack trace as well.
        /// </summary>
        public static void LogException(Exception exception) { Console.WriteLine("[Exception] " + exception.Message); }
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    /// <summary>Public fields and [SerializeField] private ones, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, System.Text.Json with these options also writes public
        /// properties, dictionaries and DateTime values, and does not skip public fields marked
        /// [NonSerialized].
        /// </summary>
        private static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver { Modifiers = { AddSerializeFields } },
        };

        private static void AddSerializeFields(System.Text.Json.Serialization.Metadata.JsonTypeInfo info)
        {
            if (info.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object)
                return;
            foreach (FieldInfo field in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SerializeField))))
            {
                var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        public static string ToJson(object obj) => System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>A text file under Resources/ is a TextAsset; any other path is a blank prefab named after its last part.</summary>
        public static Object Load(string path)
        {
            foreach (string file in new[] { ".txt", ".json" }.Select(ending => Path.Combine(AppContext.BaseDirectory, "Resources", path + ending)))
                if (File.Exists(file))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            // Unity's Resources.Load gives null when no asset is at the path; here every such path
            // gives a placeholder, carrying the game's MonoBehaviour of the same name when one
            // exists.
            string prefabName = Path.GetFileName(path);
            Type game = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(prefabName)).FirstOrDefault(t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t));
            GameObject prefab = new GameObject(prefabName) { asset = true, blueprint = game == null ? Type.EmptyTypes : new[] { game } };
            PlayerLoop.objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Makes a blank object with these components, its serialized GameObject and Component fields
        /// filled with blank children (or with an ancestor holding that component), then wakes it.
        /// </summary>
        internal static GameObject Build(string name, Type[] types, Transform parent, bool active = true, int depth = 0)
        {
            GameObject go = new GameObject(name) { blank = true, blueprint = types };
            go.SetActive(false);
            go.transform.SetParent(parent);
            foreach (Type type in types)
                Fill(go.AddComponent(type), depth);
            go.SetActive(active);
            return go;
        }

        private static void Fill(Component component, int depth)
        {
            if (depth > 6)
                return;
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                if (!serialized || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(component) != null || !(field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType)))
                    continue;
                Component ancestor = null;
                bool plain = field.FieldType == typeof(GameObject) || field.FieldType == typeof(Transform);
                for (Transform t = component.transform.parent; t != null && ancestor == null && !plain; t = t.parent)
                    ancestor = t.gameObject.components.FirstOrDefault(field.FieldType.IsInstanceOfType);
                if (ancestor == null)
                {
                    Type[] childTypes = plain ? Type.EmptyTypes : new[] { field.FieldType };
                    GameObject child = Build(field.Name, childTypes, component.transform, true, depth + 1);
                    ancestor = childTypes.Length == 0 ? child.transform : child.GetComponent(field.FieldType);
                }
                field.SetValue(component, field.FieldType == typeof(GameObject) ? ancestor.gameObject : ancestor);
            }
        }
    }

    /// <summary>The Unity player's frame loop, driven by the host: lifecycle calls, coroutines, posted messages and end-of-frame destroys.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Action> posted = new List<Action>();
        internal static event Action<float> tweens;

        /// <summary>Runs an action at the start of the next frame, as a message from the Java side arrives.</summary>
        public static void Post(Action action) { posted.Add(action); }

        /// <summary>The host's view of the scene: every live component of a type, in the order made.</summary>
        public static IEnumerable<Component> Components(Type type) =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).Where(type.IsInstanceOfType);

        /// <summary>Forgets the whole scene.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); doomed.Clear(); posted.Clear(); tweens = null;
            Input.pressed = false;
        }

        internal static void Tween(Action<float> step, bool add) { if (add) tweens += step; else tweens -= step; }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
                Awake(component);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Wake(child.gameObject);
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = null;
            for (Type type = behaviour.GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType)
                info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            Guard(() => info?.Invoke(behaviour, null));
        }

        /// <summary>As in the player, a script's exception is logged and the frame goes on.</summary>
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed);

        public static void Step(float deltaTime)
        {
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            foreach (Action action in posted.ToArray())
            {
                posted.Remove(action);
                Guard(action);
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
                Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy || coroutine.owner.destroyed)
                    coroutines.Remove(coroutine);
                else if ((coroutine.wait -= deltaTime) <= 0 && !coroutine.Step())
                    coroutines.Remove(coroutine);
            }
            tweens?.Invoke(deltaTime);
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
                Call(behaviour, "LateUpdate");
            foreach (Object obj in doomed.ToArray())
                Remove(obj);
            doomed.Clear();
            Input.pressed = false;
        }

        private static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            go.transform.SetParent(null);
            foreach (GameObject each in Subtree(go))
            {
                each.destroyed = true;
                each.components.ForEach(c => c.destroyed = true);
                objects.Remove(each);
            }
        }

        private static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Subtree(c.gameObject)));
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>Stand-in for Unity's Java bridge: the named Java class is the C# class of that full name in stubs/.</summary>
    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className) { type = typeof(AndroidJavaClass).Assembly.GetType(className, true); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        private object Invoke(string methodName, object[] args) =>
            type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(null, args);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        /// <summary>No listener is added anywhere, so there is nothing to call.</summary>
        public void Invoke() { }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class SceneManager { }
}

namespace UnityEngine.UI
{
    internal class Graphic { }
}
