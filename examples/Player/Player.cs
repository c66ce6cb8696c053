// Does the engine's part for the game's scripts: the screen, the scenes built from their components,
// 1/30 s frames, and touches read from standard input, one command a line, one status line a command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Start must run before Run: Run relies on the scene table, the screen size and the invariant
/// culture that Start sets.
/// </summary>
public static class Player
{
    /// <summary>
    /// Each frame, including the one after a tap, drag or hit, lasts this long before timeScale
    /// scales it.
    /// </summary>
    const float Step = 1f / 30;
    const string Usage = "usage: wait N | tap X Y | drag X Y DX DY | pref KEY VALUE | hit NAME";

    public static void Main()
    {
        // Start runs the first frame, so StartUp is already built before the first line is read;
        // reading stops at end of input.
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static void Start()
    {
        // Run parses numbers and F formats them with the current culture, so both use the dot.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The screen must be set before any scene is built: Level places the steering wheel from
        // it, and a zero size would divide by zero.
        Screen.width = 1280;
        Screen.height = 800;
        Host.scenes["StartUp"] = StartUp;
        Host.scenes["MainMenu"] = MainMenu;
        // All fifteen levels share one builder; LoadLevel refuses a name not in this table, so
        // Level 16 would only print an error.
        for (int i = 1; i <= 15; i++)
            Host.scenes["Level " + i] = Level;
        // LoadLevel only marks the scene; the Frame call below builds it and runs its first frame.
        Application.LoadLevel("StartUp");
        Host.Frame(Step);
    }

    public static string Run(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A token that doesn't parse becomes NaN, so one bad number fails the guards below and the
        // command gets the usage text; with no arguments n is empty and numbers is true.
        float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        // A blank line gives null here and, like an unknown word or a failed guard, falls to
        // default.
        switch (w.FirstOrDefault())
        {
            case "wait" when n.Length == 1 && numbers:
                // The loop runs while i < n: wait 2.5 gives 3 frames, wait 0 or a negative count
                // none, and the status still comes back.
                for (int i = 0; i < n[0]; i++) Host.Frame(Step);
                break;
            case "tap" when n.Length == 2 && numbers:
                // Touch positions count from the bottom left; Host flips y for the GUI click, so
                // tap 100 700 clicks 100 pixels from the top of the 800-high screen.
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), phase = TouchPhase.Began });
                break;
            case "drag" when n.Length == 4 && numbers:
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), deltaPosition = new Vector2(n[2], n[3]), deltaTime = Step, phase = TouchPhase.Moved });
                break;
            // Only the last token must be an integer and the words between form the key, so pref a
            // b 3 stores 3 under "a b"; no frame runs.
            case "pref" when w.Length > 2 && int.TryParse(w[^1], out int value):
                PlayerPrefs.SetInt(string.Join(" ", w[1..^1]), value);
                break;
            // The first of bus and the named object that is missing is reported, and nothing runs.
            case "hit" when w.Length == 2:
                foreach (string name in new[] { "bus", w[1] })
                    if (!Find(name)) return "no object named " + name;
                Host.Collide(Find("bus"), Find(w[1]));
                // One frame follows so the scripts react to OnCollisionEnter before the status is
                // read.
                Host.Frame(Step);
                break;
            default:
                return Usage;
        }
        return Status();
    }

    static string F(float f) => f.ToString("0.00");
    static string V(Vector3 v) => $"({F(v.x)},{F(v.y)},{F(v.z)})";
    static string P(string name) => V(Find(name).transform.position);
    /// <summary>
    /// The rect is the transform's x and y as screen fractions plus the inset: x 0.5 with inset x
    /// -10 gives 0.5 × 1280 - 10 = 630.
    /// </summary>
    static string R(string name)
    {
        Rect r = Get<GUITexture>(name).screenRect;
        return $"({F(r.x)},{F(r.y)},{F(r.width)},{F(r.height)})";
    }

    static string B(bool b) => b ? "true" : "false";
    static string On(string name) => Find(name).activeSelf ? "on" : "off";
    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    /// <summary>
    /// Lists what the last frame's draw pass drew, so after pref, which runs no frame, the previous
    /// list is shown again.
    /// </summary>
    static string Status()
    {
        var gui = new List<string>();
        List<string> d = GUI.drawn;
        // Runs of one name fold into a count: drawn a, a, a, b gives a*3,b.
        for (int i = 0, j; i < d.Count; i = j)
        {
            for (j = i; j < d.Count && d[j] == d[i]; j++) { }
            gui.Add(j - i > 1 ? d[i] + "*" + (j - i) : d[i]);
        }
        string status = $"scene={Host.scene} gui=[{string.Join(",", gui)}]";
        if (Host.scene == "MainMenu")
            status += $" level=\"{Game.level_name}\" levelSelect={On("levelSelect")} mainButtons={On("mainButtons")} camera={P("Main Camera")}";
        // Each name read here must exist in the level; for one that is missing or destroyed, Find
        // gives null and the read throws.
        if (Host.scene.StartsWith("Level"))
        {
            var steering = Get<TouchSteering>("steeringWheel");
            var body = Get<Rigidbody>("bus");
            var texts = Host.objects.Where(o => o && o.guiText).Select(o => "\"" + o.guiText.text + "\"");
            status += $" camera={P("Main Camera")} cab={P("cabCamera")} orbit={P("orbitCamera")} wheel={F(steering.transform.eulerAngles.z)} turn={F(steering.normalizedTurn)}"
                + $" cabWheel={F(Find("cabWheel").transform.localRotation.eulerAngles.y)} gas={R("gasPedal")} brake={R("brakePedal")} gear={R("transmissionControl")}"
                + $" paused={B(Get<ingameGUI>("ingame").pauze)} timeScale={F(Time.timeScale)} mute={B(Get<AudioSource>("midPoint").mute)}"
                + $" pitch={F(Get<AudioSource>("bus").pitch)} force={V(body.force)} torque={V(body.torque)} trailerWheel={V(Find("trailerWheel").transform.eulerAngles)}"
                + $" hit={B(Get<ingameGUI>("ingame").hittedSomething)} speed={F(Get<Animation>("arrow")["UpDownAnimation"].speed)} texts=[{string.Join(",", texts)}]";
        }
        return status;
    }

    /// <summary>
    /// Unlike GameObject.Find this also sees inactive objects, so On can report mainButtons as off;
    /// destroyed ones are passed over and a missing name gives null.
    /// </summary>
    public static GameObject Find(string name) => Host.objects.Find(o => o && o.name == name);

    public static void StartUp()
    {
        // The scene is one object with startUpScript; Wire is not called here.
        new GameObject("startUp", typeof(startUpScript));
    }

    // Fills the scripts' fields as the scene would: art with blank textures named after the field,
    // styles with a plain one, and components with those of the object that has the field's name.
    static void Wire()
    {
        // Only public instance fields are filled; a field whose name matches no object is left as
        // set, and one naming an object without that component type becomes null.
        foreach (MonoBehaviour script in Host.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (FieldInfo f in script.GetType().GetFields())
                if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(150, 80) { name = f.Name });
                else if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && Find(f.Name) is GameObject o) f.SetValue(script, o.GetComponent(f.FieldType));
    }

    // A camera whose orbit script has the target, starting at a pitch of 40 degrees.
    static GameObject Orbit(string name, Type script, Transform target)
    {
        // Callers tag the returned object, and Camera.main picks its camera by that tag.
        var camera = new GameObject(name, typeof(Camera), script);
        camera.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
        // The script type must have a public field named target.
        script.GetField("target").SetValue(camera.GetComponent(script), target);
        return camera;
    }

    public static void MainMenu()
    {
        var showroomBus = new GameObject("showroomBus");
        Orbit("Main Camera", typeof(cameraRotationMain), showroomBus.transform).tag = "MainCamera";
        new GameObject("mainButtons").SetActive(false);
        new GameObject("levelSelect").AddComponent<levelSelectScriptTouch>();
        Wire();
    }

    static GameObject Place(GameObject o, Transform parent, Vector3 position)
    {
        // The position is set after the parent and taken as a world position, so callers pass
        // world coordinates.
        o.transform.parent = parent;
        o.transform.position = position;
        return o;
    }

    /// <summary>
    /// The size is the whole box centred on the position: the ground at y -0.5 with height 1 has
    /// its top at y 0.
    /// </summary>
    public static void Box(GameObject o, Vector3 position, Vector3 size) => Place(o, null, position).GetComponent<Collider>().size = size;

    public static void Level()
    {
        // The wall spans x 4.5 to 5.5, y 0 to 2 and z -5 to 5.
        var ground = new GameObject("ground", typeof(Collider)) { tag = "noHit" };
        Box(ground, new Vector3(0f, -0.5f, 0f), new Vector3(100f, 1f, 100f));
        Box(new GameObject("wall", typeof(Collider)), new Vector3(5f, 1f, 0f), new Vector3(1f, 2f, 10f));
        var bus = new GameObject("bus", typeof(Rigidbody), typeof(Bus_Script), typeof(AudioSource), typeof(engineSound), typeof(hitSomething), typeof(antiRollBar));
        // The bus's drive is not among the scripts: the engine runs at half its top.
        bus.GetComponent<Bus_Script>().EngineRPM = 1500f;
        bus.GetComponent<Bus_Script>().MaxEngineRPM = 3000f;
        // Both front wheels stand on the ground, the left one lower on its springs.
        var bar = bus.GetComponent<antiRollBar>();
        // A wheel's ground ray reaches 0.5 + 0.3 = 0.8 down; from y 0.6 and 0.7 the ground's top
        // lies 0.6 and 0.7 below.
        bar.WheelL = Place(new GameObject("FL", typeof(WheelCollider)), bus.transform, new Vector3(-1f, 0.6f, 2f)).GetComponent<WheelCollider>();
        bar.WheelR = Place(new GameObject("FR", typeof(WheelCollider)), bus.transform, new Vector3(1f, 0.7f, 2f)).GetComponent<WheelCollider>();
        // The physics would spin and steer the trailer's wheel; here it is given an rpm and an angle.
        var rr = Place(new GameObject("Rr", typeof(WheelCollider)), null, new Vector3(0f, 0.5f, -6f)).GetComponent<WheelCollider>();
        rr.rpm = 10f;
        rr.steerAngle = 5f;
        // No object is named CorrespondingCollider, so Wire leaves this link in place.
        new GameObject("trailerWheel", typeof(trailerWheelAlignment)).GetComponent<trailerWheelAlignment>().CorrespondingCollider = rr;
        var cab = Place(new GameObject("cab"), bus.transform, new Vector3(0f, 2f, 2f));
        Orbit("Main Camera", typeof(cameraRotation), bus.transform).tag = "MainCamera";
        Orbit("cabCamera", typeof(cabCam), cab.transform);
        var orbitCamera = new GameObject("orbitCamera", typeof(Camera), typeof(TouchRotateAroundTransform));
        orbitCamera.transform.position = new Vector3(0f, 4f, -6f);
        orbitCamera.GetComponent<TouchRotateAroundTransform>().pivotObject = bus.transform;

        // The wheel and its camera stand far from the rest; the wheel is 10 ahead of the camera where it
        // sees the screen point (200, 200), and 150 pixels there are 2.165 across.
        var wheelCamera = new GameObject("wheelCamera", typeof(Camera)).GetComponent<Camera>();
        wheelCamera.transform.position = new Vector3(1000f, 0f, 0f);
        // On the 1280 by 800 screen with a 60 degree view, the ray's direction before normalising
        // is about (-0.635, -0.289, 1).
        Ray ray = wheelCamera.ScreenPointToRay(new Vector3(200f, 200f, 0f));
        var steeringWheel = new GameObject("steeringWheel", typeof(Collider), typeof(TouchSteering));
        // Scaling the unit ray by 10 over its z puts the centre near (993.65, -2.89, 10); there
        // 800 pixels span 2 × 10 × tan 30° = 11.55, so the 4.33 box covers 150 pixels each side of
        // (200, 200).
        Box(steeringWheel, ray.origin + ray.direction * (10f / ray.direction.z), new Vector3(4.33f, 4.33f, 0f));
        steeringWheel.GetComponent<TouchSteering>().camToUse = wheelCamera;
        // cabWheel sits at the cab as its child and follows the same TouchSteering.
        Place(new GameObject("cabWheel", typeof(cabSteering)), cab.transform, cab.transform.position).GetComponent<cabSteering>().wheelDegree = steeringWheel.GetComponent<TouchSteering>();

        // The controls keep a zero inset at the origin, so their rects read all zeros until a
        // script moves them.
        foreach (string control in new[] { "gasPedal", "brakePedal", "transmissionControl" })
            new GameObject(control, typeof(GUITexture));
        var hud = new GameObject("hud", typeof(positioningGUI)).GetComponent<positioningGUI>();
        new GameObject("ingame", typeof(ingameGUI));
        new GameObject("midPoint", typeof(AudioSource)).GetComponent<AudioSource>().mute = true;

        var message = new GameObject("message");
        Place(new GameObject("countdown", typeof(GUIText), typeof(destroyGuiText)), message.transform, Vector3.zero).GetComponent<destroyGuiText>().destroySeconds = 5;
        // Status reads this state by name; without it the dictionary lookup would throw.
        new GameObject("arrow", typeof(Animation), typeof(setAnimationSpeed)).GetComponent<Animation>().states["UpDownAnimation"] = new AnimationState();
        new GameObject("fps", typeof(GUIText), typeof(fps));
        new GameObject("showFps", typeof(ShowFps));
        // Wire comes after every object exists, since it finds components by object name.
        Wire();
        // pauseTex is filled by Wire, so this copy must follow it.
        hud.pauseBtn = hud.pauseTex;
    }
}
