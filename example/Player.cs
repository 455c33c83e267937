// Does what the Unity player would: builds the scene the game's scripts expect, runs the frames and
// feeds the typed input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
    /// <summary>
    /// Each PlayerLoop.Step advances one frame of this length, and Wait counts frames with it:
    /// Wait(0.05) steps twice, since t goes from 0 to about 0.033 and then to about 0.067, which
    /// ends the loop.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// The GameEntry component built by the constructor; all of its scene fields are filled in
    /// before its object is switched on.
    /// </summary>
    public GameEntry entry;
    /// <summary>
    /// Kept so that Screen can report the rectangle of the UI camera.
    /// </summary>
    private UIViewport viewport;

    /// <summary>Builds the scene and runs its first frame.</summary>
    public Player(string saveFolder)
    {
        PlayerLoop.Reset();
        // With no folder given, persistentDataPath keeps whatever value it already had.
        if (saveFolder != null)
            Application.persistentDataPath = saveFolder;
        GameObject entryObject = new GameObject("GameEntry");
        // The entry object stays inactive until every field below is set, so its components wake
        // only once the scene they reach for is in place.
        entryObject.SetActive(false);
        entry = entryObject.AddComponent<GameEntry>();
        entry.gameDataController = entryObject.AddComponent<GameDataController>();
        // The private dataPath field is declared on the generic base class, so the reflection
        // lookup goes through that type and not through the component's own type.
        typeof(SavedDataController<SavedData>).GetField("dataPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(entry.gameDataController, "Save/player.json");
        entryObject.AddComponent<TimesOfPlayController>();
        entryObject.AddComponent<NoDestory>();
        new GameObject("GameControl").AddComponent<GameControl>();
        entry.trans = new GameObject("UIRoot").transform;
        entry.objects = new GameObject("Pool").transform;
        entry.paodanNum = new GameObject("paodanNum").AddComponent<UILabel>();
        entry.tuopan = new GameObject("tuopan");
        // The tray starts hidden; the menu's start and return steps show and hide it.
        entry.tuopan.AddComponent<Collider>();
        entry.tuopan.SetActive(false);
        entry.guns = new List<GunControl>();
        // Four gun slots are made and only the first one starts active, so gunControl points at
        // gun 0 until the game picks another.
        for (int i = 0; i < 4; i++)
        {
            entry.guns.Add(new GameObject("gun" + i).AddComponent<GunControl>());
            entry.guns[i].gameObject.SetActive(i == 0);
        }
        entry.gunControl = entry.guns[0];
        // GameControl clears a level once KillNum reaches this value, so here three knocks clear a
        // level.
        entry.mMaxStarNum = 3;
        entryObject.SetActive(true);
        // The level menu of the scene shows and hides the scene's tray.
        DemoFrom demo = new GameObject("DemoFrom").AddComponent<DemoFrom>();
        // Hanging the menu under UIRoot makes Path in Screen stop there, which gives shorter names
        // such as "DemoFrom/levelBtn".
        demo.transform.SetParent(entry.trans);
        demo.tuopanpos = entry.tuopan.transform;
        demo.levelBtn = new GameObject("levelBtn");
        demo.levelBtn.transform.SetParent(demo.transform);
        demo.returnBtn = new GameObject("returnBtn");
        demo.returnBtn.transform.SetParent(demo.transform);
        demo.returnBtn.SetActive(false);
        // The MainCamera tag is what lets Camera.main find this camera, and Screen reads its
        // position through it.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.localPosition = new Vector3(0, 1, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenUnit>();
        // The UI camera draws into the frame between two corners of the UI.
        viewport = new GameObject("UI Camera").AddComponent<UIViewport>();
        viewport.gameObject.AddComponent<Camera>();
        viewport.sourceCamera = new GameObject("UI Root Camera").AddComponent<Camera>();
        viewport.topLeft = new GameObject("topLeft").transform;
        viewport.topLeft.localPosition = new Vector3(72, 1152, 0);
        viewport.bottomRight = new GameObject("bottomRight").transform;
        viewport.bottomRight.localPosition = new Vector3(648, 128, 0);
        // One frame runs here so that the scripts' start-up code has run before the first typed
        // command.
        PlayerLoop.Step(FrameTime);
    }

    /// <summary>One typed command, then one frame.</summary>
    public void Run(string line)
    {
        // Runs of spaces give no empty words; a line with no words makes words[0] throw, and the
        // catch below reports that.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any failing command is only printed, and the frame after it still runs.
        try
        {
            switch (words[0])
            {
                case "tap": Input.Press(); break;
                // Counts as a hit only while a level is in play, because GameControl ignores
                // EnemyDie otherwise.
                case "knock": GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.EnemyDie); break;
                case "open": GameEntry.uIManager.OpenUIForm(words[1]); break;
                case "close": GameEntry.uIManager.CloseUIForm(words[1]); break;
                // The invariant culture makes "0.5" parse the same way whatever the machine's
                // locale is.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "screen": Console.Write(Screen()); break;
                case "video": ad.AdvertisementJSB.videoAvailable = words[1] == "on"; break;
                default: Call(words[0], words.Skip(1).ToArray()); break;
            }
        }
        catch (Exception e)
        {
            // Exceptions thrown inside a method called by reflection arrive wrapped in
            // TargetInvocationException, so the inner message is the game's own.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        // Every command, even one that failed, is followed by exactly one frame.
        PlayerLoop.Step(FrameTime);
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
            PlayerLoop.Step(FrameTime);
    }

    /// <summary>
    /// Type.Method or Type#n.Method: a public method of the n-th live component of that type, a static
    /// one, or a singleton's; Type#n.field.Method: of the object in that field, as a button wired to it.
    /// </summary>
    private static void Call(string target, string[] args)
    {
        // For example, "GameControl.LoadLV" splits into two parts,
        // "MainForm#1.superFireMenu.ShowItems" into three, and the "#1" picks the second live
        // MainForm.
        string[] parts = target.Split('.');
        string[] typeAndIndex = parts[0].Split('#');
        Type type = typeof(GameEntry).Assembly.GetType(typeAndIndex[0]) ?? throw new Exception("no type " + typeAndIndex[0]);
        // The method is looked up on the type itself only for the two-part form; if it is static,
        // it is called with no instance.
        MethodInfo method = parts.Length == 2 ? Method(type, parts[1], args.Length) : null;
        object instance = null;
        if (method == null || !method.IsStatic)
        {
            // Without "#n" the first live component is used.
            int index = typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0;
            // Component types come from the components PlayerLoop keeps live; any other type is
            // reached through its public static Instance property, searched up the base classes.
            instance = typeof(Component).IsAssignableFrom(type)
                ? PlayerLoop.Components(type).ElementAtOrDefault(index) ?? throw new Exception("no live " + parts[0])
                : type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            // Each middle part is read as a public field of the object before it, walking from the
            // component to the object the method is called on.
            for (int i = 1; i < parts.Length - 1; i++)
                instance = instance.GetType().GetField(parts[i]).GetValue(instance);
            // The lookup is made again on the runtime type, so methods of a derived class are
            // found.
            method = Method(instance.GetType(), parts[parts.Length - 1], args.Length);
        }
        // Method matched the argument count, so each args[i] exists; enum parameters are given by
        // name and all others are converted with the invariant culture.
        object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = method.Invoke(instance, values);
        // A null result prints as an empty line.
        if (method.ReturnType != typeof(void))
            Console.WriteLine(result);
    }

    /// <summary>
    /// Takes the first public method, inherited ones included, that has this name and this many
    /// parameters; GetMethods returns them in no guaranteed order.
    /// </summary>
    private static MethodInfo Method(Type type, string name, int argCount) =>
        type.GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount) ?? throw new Exception("no method " + name);

    /// <summary>The renderer's stand-in: the open forms, the cameras, then each live label's text and sprite's name.</summary>
    public string Screen()
    {
        // The names of the UIForm components that are live.
        string text = "forms: " + string.Join(", ", PlayerLoop.Components(typeof(UIForm)).Select(f => f.name)) + "\n";
        text += "camera: " + Camera.main.transform.localPosition + ", UI viewport: " + viewport.GetComponent<Camera>().rect + "\n";
        foreach (Component widget in PlayerLoop.Components(typeof(UIWidget)))
        {
            // A widget that is not a label is read as a sprite.
            string shown = widget is UILabel label ? "\"" + label.text + "\"" : "[" + ((UISprite)widget).spriteName + "]";
            // An empty label gives "\"\"" and an empty or null sprite name gives "[]", both two
            // characters long, so widgets that show nothing are left out.
            if (shown.Length > 2)
                text += Path(widget.transform) + " " + shown + "\n";
        }
        return text;
    }

    /// <summary>
    /// Climbs the parents until the scene root or UIRoot, so a widget under DemoFrom/levelBtn is
    /// printed with that path.
    /// </summary>
    private static string Path(Transform transform) => transform.parent == null || transform.parent == GameEntry.gameEntry.trans ? transform.name : Path(transform.parent) + "/" + transform.name;
}
