// The scene, built in code where the engine would read a scene file: each object is named after the
// field that holds it, and the fields are filled as the inspector would.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Each Build replaces these, so after a reload they point at the new scene; Program spots a
    /// reload by comparing player with the value it held before a command.
    /// </summary>
    public static playerScript player;
    public static gamemanager manager;
    /// <summary>
    /// Nine hidden obstacles, three per shape tag, which the generator also holds as its cubePF
    /// array.
    /// </summary>
    public static GameObject[] obstacles;

    // Hands the builder to the engine stand-in, so that a restart builds the same scene, and loads it.
    public static void Load()
    {
        SceneManager.build = Build;
        // LoadScene hides and drops every existing object before building, so a second Load leaves
        // only the newest scene.
        SceneManager.LoadScene(0);
    }

    static GameObject Make(string name, bool active = true)
    {
        // The GameObject constructor adds the object to PlayerLoop.objects, so it takes part in
        // every frame; an object made inactive gets no Start until something activates it.
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Sets non-public instance fields as the inspector would; a name with no such field makes
    /// GetField return null, so the call throws.
    /// </summary>
    static void SetField(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// Order matters: the camera precedes the player that points at it, the player precedes the
    /// obstacles whose source is its transform, and Sound needs player.vol to exist.
    /// </summary>
    static void Build()
    {
        var cam = Make("mainCam");
        // Camera.main finds the camera by this tag, and Program reads the background colour
        // through it.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 5f, -10f);
        cam.AddComponent<Camera>();
        var camMove = cam.AddComponent<camMovement>();
        // The camera gets a Rigidbody but no Collider, so the physics step moves it by its
        // velocity yet never reports a trigger for it.
        SetField(camMove, "cam", cam.AddComponent<Rigidbody>());
        SetField(camMove, "movementforce", 100f);
        var colors = cam.AddComponent<colorshifter>();
        colors.colorbank = new[] { new Color(0.1f, 0.1f, 0.2f), new Color(0.2f, 0.4f, 0.8f), new Color(0.8f, 0.2f, 0.2f),
            new Color(0.2f, 0.7f, 0.3f), new Color(0.9f, 0.6f, 0.1f), new Color(0.5f, 0.2f, 0.7f), new Color(0.1f, 0.6f, 0.6f), new Color(0.9f, 0.9f, 0.9f) };
        colors.ColorChangeParticle = Make("ColorChangeParticle", false);

        var p = Make("player");
        // Obstacles start at y 1.998, 3.002 units beneath the player, and the physics step fires
        // OnTriggerEnter once one rises within one unit, that is above y 4.
        p.transform.position = new Vector3(0f, 5f, 0f);
        p.AddComponent<Collider>();
        p.AddComponent<camShake>().enabled = false;
        p.AddComponent<Animator>().enabled = false;
        player = p.AddComponent<playerScript>();
        player.mainCam = cam;
        player.players = new[] { Make("players[0]"), Make("players[1]"), Make("players[2]") };
        player.scores = Make("scores").AddComponent<Text>();
        player.scores2 = Make("scores2").AddComponent<Text>();
        player.highscore = Make("highscore").AddComponent<Text>();
        player.leveltext = Make("leveltext").AddComponent<Text>();
        player.Gameover = Make("Gameover", false);
        player.gen = Make("gen");
        player.blast = Make("blast", false);
        player.startPanel = Make("startPanel");
        player.scoreGO = Make("scoreGO", false);
        player.numGO = Make("numGO", false);
        player.mainmenuesfx = Make("mainmenuesfx");
        player.passingparticle = Make("passingparticle", false);
        player.graphicOn = Make("graphicOn");
        player.graphicOff = Make("graphicOff");
        player.von = Make("von");
        player.voff = Make("voff");
        player.vol = Make("vol");
        player.settingImage = Make("settingImage");
        player.lslider = Make("lslider").AddComponent<Slider>();
        // Seven menu objects; only the first six get a disabled Animator, so mainmenu[6] has none.
        player.mainmenu = Enumerable.Range(0, 7).Select(n => Make("mainmenu[" + n + "]")).ToArray();
        foreach (var item in player.mainmenu.Take(6)) item.AddComponent<Animator>().enabled = false;
        player.settinganim = Make("settinganim").AddComponent<Animator>();
        player.Scross = Sound("Scross");
        player.blst = Sound("blst");
        player.starts = Sound("starts");
        player.afterblast = Sound("afterblast");
        player.objchangesfx = Sound("objchangesfx");

        // With tags[n / 3], obstacles 0 to 2 are cubes, 3 to 5 circles and 6 to 8 triangles; the
        // tests take this order as the shape index.
        string[] tags = { "cube", "circle", "triangle" };
        obstacles = new GameObject[9];
        for (int n = 0; n < obstacles.Length; n++)
        {
            var o = obstacles[n] = Make("cubePF[" + n + "]", false);
            o.tag = tags[n / 3];
            o.transform.position = new Vector3(0f, 1.998f, 0f);
            o.AddComponent<Rigidbody>();
            o.AddComponent<Collider>();
            var ship = o.AddComponent<shipmovement>();
            SetField(ship, "movementforce", 150f);
            ship.source = p.transform;
            SetField(o.AddComponent<rotation>(), "rotationforce", 100f);
        }
        var generator = player.gen.AddComponent<generator>();
        generator.cubePF = obstacles;
        // Disabled, so the player loop sends it neither Start nor Update until a run enables it.
        generator.enabled = false;

        Make("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        var managerObject = Make("gamemanager");
        manager = managerObject.AddComponent<gamemanager>();
        (manager.von, manager.voff, manager.vol) = (player.von, player.voff, player.vol);
        managerObject.AddComponent<ScreenShotScript>();
    }

    static AudioSource Sound(string field)
    {
        // Every sound sits on vol, and AudioSource.Play prints only while its object is active, so
        // hiding vol silences all five.
        var source = player.vol.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = field };
        return source;
    }
}
