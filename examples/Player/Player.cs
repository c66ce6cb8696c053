// Does the engine's part for the game's scripts: the screen, the scenes built from their components,
// 1/30 s frames, and touches read from standard input, one command a line, one status line a command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
    const float Step = 1f / 30;
    const string Usage = "usage: wait N | tap X Y | drag X Y DX DY | pref KEY VALUE";

    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.width = 1280;
        Screen.height = 800;
        Host.scenes["StartUp"] = StartUp;
        Host.scenes["MainMenu"] = MainMenu;
        for (int i = 1; i <= 15; i++)
            Host.scenes["Level " + i] = Level;
        Application.LoadLevel("StartUp");
        Host.Frame(Step);
    }

    public static string Run(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        switch (w.FirstOrDefault())
        {
            case "wait" when n.Length == 1 && numbers:
                for (int i = 0; i < n[0]; i++) Host.Frame(Step);
                break;
            case "tap" when n.Length == 2 && numbers:
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), phase = TouchPhase.Began });
                break;
            case "drag" when n.Length == 4 && numbers:
                Host.Frame(Step, new Touch { position = new Vector2(n[0], n[1]), deltaPosition = new Vector2(n[2], n[3]), deltaTime = Step, phase = TouchPhase.Moved });
                break;
            case "pref" when w.Length > 2 && int.TryParse(w[^1], out int value):
                PlayerPrefs.SetInt(string.Join(" ", w[1..^1]), value);
                break;
            default:
                return Usage;
        }
        return Status();
    }

    static string F(float f) => f.ToString("0.00");
    static string V(Vector3 v) => $"({F(v.x)},{F(v.y)},{F(v.z)})";
    static string P(string name) => V(Find(name).transform.position);
    static string R(string name) => Find(name).GetComponent<GUITexture>().screenRect is var r ? $"({F(r.x)},{F(r.y)},{F(r.width)},{F(r.height)})" : null;
    static string On(string name) => Find(name).activeSelf ? "on" : "off";
    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    static string Status()
    {
        var gui = new List<string>();
        List<string> d = GUI.drawn;
        for (int i = 0, j; i < d.Count; i = j)
        {
            for (j = i; j < d.Count && d[j] == d[i]; j++) { }
            gui.Add(j - i > 1 ? d[i] + "*" + (j - i) : d[i]);
        }
        string status = $"scene={Host.scene} gui=[{string.Join(",", gui)}]";
        if (Host.scene == "MainMenu")
            status += $" level=\"{Game.level_name}\" levelSelect={On("levelSelect")} mainButtons={On("mainButtons")} camera={P("Main Camera")}";
        if (Host.scene.StartsWith("Level"))
        {
            var steering = Get<TouchSteering>("steeringWheel");
            status += $" camera={P("Main Camera")} cab={P("cabCamera")} orbit={P("orbitCamera")} wheel={F(steering.transform.eulerAngles.z)} turn={F(steering.normalizedTurn)}"
                + $" cabWheel={F(Find("cabWheel").transform.localRotation.eulerAngles.y)} gas={R("gasPedal")} brake={R("brakePedal")} gear={R("transmissionControl")}"
                + $" paused={Get<ingameGUI>("ingame").pauze.ToString().ToLower()} timeScale={F(Time.timeScale)} mute={Get<AudioSource>("midPoint").mute.ToString().ToLower()}";
        }
        return status;
    }

    public static GameObject Find(string name) => Host.objects.Find(o => o && o.name == name);

    public static void StartUp()
    {
        new GameObject("startUp", typeof(startUpScript));
    }

    // Fills the scripts' fields as the scene would: art with blank textures named after the field,
    // styles with a plain one, and components with those of the object that has the field's name.
    static void Wire()
    {
        foreach (MonoBehaviour script in Host.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (FieldInfo f in script.GetType().GetFields())
                if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D(150, 80) { name = f.Name });
                else if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && Find(f.Name) is GameObject o) f.SetValue(script, o.GetComponent(f.FieldType));
    }

    public static void MainMenu()
    {
        var showroomBus = new GameObject("showroomBus");
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(cameraRotationMain)) { tag = "MainCamera" };
        camera.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
        camera.GetComponent<cameraRotationMain>().target = showroomBus.transform;
        new GameObject("mainButtons").SetActive(false);
        var levelSelect = new GameObject("levelSelect").AddComponent<levelSelectScriptTouch>();
        // The grid spans x 180 to 1068 and the loading bar sits at y 750: one canvas point a pixel.
        levelSelect.originalWidth = 1280f;
        levelSelect.originalHeight = 800f;
        Wire();
    }

    public static void Level()
    {
        var bus = new GameObject("bus");
        var cab = new GameObject("cab");
        cab.transform.parent = bus.transform;
        cab.transform.position = new Vector3(0f, 2f, 2f);
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(cameraRotation)) { tag = "MainCamera" };
        camera.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
        camera.GetComponent<cameraRotation>().target = bus.transform;
        var cabCamera = new GameObject("cabCamera", typeof(Camera), typeof(cabCam));
        cabCamera.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
        cabCamera.GetComponent<cabCam>().target = cab.transform;
        var orbitCamera = new GameObject("orbitCamera", typeof(Camera), typeof(TouchRotateAroundTransform));
        orbitCamera.transform.position = new Vector3(0f, 4f, -6f);
        orbitCamera.GetComponent<TouchRotateAroundTransform>().pivotObject = bus.transform;

        // The wheel and its camera stand far from the rest; the wheel is 10 ahead of the camera where it
        // sees the screen point (200, 200), and 150 pixels there are 2.165 across.
        var wheelCamera = new GameObject("wheelCamera", typeof(Camera)).GetComponent<Camera>();
        wheelCamera.transform.position = new Vector3(1000f, 0f, 0f);
        Ray ray = wheelCamera.ScreenPointToRay(new Vector3(200f, 200f, 0f));
        var steeringWheel = new GameObject("steeringWheel", typeof(Collider), typeof(TouchSteering));
        steeringWheel.transform.position = ray.origin + ray.direction * (10f / ray.direction.z);
        steeringWheel.GetComponent<Collider>().size = new Vector3(4.33f, 4.33f, 0f);
        steeringWheel.GetComponent<TouchSteering>().camToUse = wheelCamera;
        var cabWheel = new GameObject("cabWheel", typeof(cabSteering));
        cabWheel.transform.parent = cab.transform;
        cabWheel.GetComponent<cabSteering>().wheelDegree = steeringWheel.GetComponent<TouchSteering>();

        foreach (string control in new[] { "gasPedal", "brakePedal", "transmissionControl" })
            new GameObject(control, typeof(GUITexture));
        var hud = new GameObject("hud", typeof(positioningGUI)).GetComponent<positioningGUI>();
        new GameObject("ingame", typeof(ingameGUI));
        new GameObject("midPoint", typeof(AudioSource)).GetComponent<AudioSource>().mute = true;
        Wire();
        hud.pauseBtn = hud.pauseTex;
    }
}
