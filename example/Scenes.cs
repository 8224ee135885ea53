// The scenes in build order, built the way a scene file would: the objects, names and fields that the
// scripts look up, private [SerializeField] fields set by reflection, art as blank placeholders.
// The camera is orthographic, 5 units up from the centre, so at 800 x 480 one unit is 48 pixels.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] buildOrder = { "UISplash", "UIMenu", "UISubMenu", "UIPlay1", "UIPlay2" };
    const float screenWidth = 50f / 3;
    static readonly string[] letters = Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).ToArray();

    public static void Build(string scene)
    {
        Obj("Main Camera", z: -10).AddComponent<Camera>();
        switch (scene)
        {
            case "UISplash": Obj("Splash").AddComponent<PlaySplash>(); break;
            case "UIMenu": Menu(); break;
            case "UISubMenu": SubMenu(); break;
            case "UIPlay1": Play1(); break;
            case "UIPlay2": Play2(); break;
        }
    }

    static void Menu()
    {
        Obj("AdsBanner").AddComponent<AdsBanner>();
        Obj("AdsFull").AddComponent<AdsFull>();
        var ga = Obj("GA");
        ga.AddComponent<GoogleAnalytics>().gA = Obj("GAv3", ga).AddComponent<GoogleAnalyticsV3>();

        var menuObject = Obj("Menu");
        var menu = menuObject.AddComponent<Menu>();
        var train = Obj("Train", Obj("Train", menuObject, -3, -2.5f), sprite: "train");
        train.AddComponent<Animator>().enabled = false;
        train.AddComponent<AudioSource>().clip = new AudioClip { name = "whistle" };
        menu.smokePoint = Obj("smokePoint", train, 1, 1).transform;
        menu.bg = Obj("bg", menuObject, z: 5);
        Box2D(Obj("BG1", menu.bg, sprite: "BG1"), screenWidth, 10);
        Box2D(Obj("BG2", menu.bg, screenWidth, sprite: "BG2"), screenWidth, 10);
        Box2D(Obj("boundary", menuObject, z: 6), screenWidth, 10).gameObject.AddComponent<BoundaryMenu>();
        Box2D(Obj("name", y: 2.5f, z: -1, sprite: "title"), 6, 1.5f).gameObject.AddComponent<FloatingCloud>();
        foreach (var (button, x, y) in new[] { ("btnPlay", 0f, 0f), ("btnMoreGame", -5f, -3.5f), ("btnRate", 0f, -3.5f), ("btnExit", 5f, -3.5f) })
            Box2D(Obj(button, x: x, y: y, z: -1, sprite: button), 3, 1.5f);
        menu.smoke = Prefab("smoke");
        menu.smoke.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        menu.smoke.AddComponent<SmokeScripts>();
        menu.cloud = Enumerable.Range(1, 4).Select(i => Prefab("cloud" + i)).ToArray();
        foreach (var cloud in menu.cloud) cloud.AddComponent<CloudScripts>();
        menu.cloudPoint = Obj("cloudPoint", x: 10, z: 1).transform;
        menu.minSwipeDistX = 100;
        menu.androidPackage = "com.samplestudio.alphabet";

        var promo = Obj("PromoList").AddComponent<NetworkConnector>();
        Set(promo, "server", Environment.GetEnvironmentVariable("PROMO_URL") ?? "http://127.0.0.1:8000/apps.txt");
        promo.contentContainer = Obj("content", promo.gameObject);
        promo.appEntry = Prefab("appEntry", false);
        promo.appEntry.AddComponent<Button>().onClick.AddListener(promo.appEntry.AddComponent<ItemClick>().OpenApp);
        Obj("icon", promo.appEntry).AddComponent<Image>();
    }

    static void SubMenu()
    {
        var subMenu = Obj("SubMenu").AddComponent<SubMenu>();
        UIButton("Mode1", subMenu.Mode1);
        UIButton("Mode2", subMenu.Mode2);
        Obj("cloud", x: 6, y: 3, sprite: "cloud1").AddComponent<CloudScripts>();
    }

    static void Play1()
    {
        var game = Obj("GameController").AddComponent<Mode1Controller>();
        var startXs = new[] { -5f, 0f, 5f };
        Set(game, "startPos", startXs.Select((x, i) => Obj("startPos" + i, x: x, y: 4.5f).transform).ToArray());
        var chara = Prefab("chara");
        chara.tag = "Char";
        chara.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Box3D(chara, 1, 1, 1);
        chara.AddComponent<AudioSource>();
        Obj("Cloud", chara, sprite: "Cloud");
        game.cC = chara.AddComponent<CharController>();
        Set(game.cC, "destinations", startXs.Select(x => new Vector3(x, -5, 0)).ToArray());
        game.cC.charSprites = Art("");
        game.cC.charSounds = letters.Select(l => new AudioClip { name = l }).ToArray();
        Set(game, "chara", chara);
        Set(game, "start", Obj("Start", y: 10, sprite: "Start"));
        Set(game, "finish", Box3D(Obj("Finish", y: 10, sprite: "Finish"), 12, 2, 20).gameObject);
        Set(game, "help", Obj("help", sprite: "help"));

        game.frame = Prefab("frame", false);
        game.frame.AddComponent<Image>();
        game.frame.AddComponent<AudioSource>();
        game.frame.AddComponent<Animator>();
        Obj("Char", game.frame).AddComponent<Image>().gameObject.SetActive(false);
        Obj("btnFrame", game.frame).AddComponent<Button>();
        game.frameSprite = Art("frame");
        game.charPanel1 = Obj("charPanel1", sprite: "charPanel1");
        game.charPanel2 = Obj("charPanel2", sprite: "charPanel2");
        game.charContainer = Obj("charContainer", game.charPanel2).transform;
        game.charPanel1.SetActive(false);
        game.charPanel2.SetActive(false);

        Set(game, "rainbow", Obj("rainbow", y: 1, z: 4, sprite: "rainbow"));
        Set(game, "sparkle", Prefab("sparkle"));
        Set(game, "froms", new[] { new Vector3(-3, 0, 0), new Vector3(3, 0, 0) });
        Set(game, "deses", new[] { new Vector3(-1, 2, 0), new Vector3(1, 2, 0) });
        game.castle = Obj("castle", x: 5, y: 2, z: 4, sprite: "castle");
        Set(game, "cloudBG", CloudLayer(Obj("cloudBG", Obj("clouds", z: 3))));
        Set(game, "cloudBGPrefab", CloudLayer(Prefab("cloudBGPrefab", false)));
        Set(game, "Direction", new Vector3(1, 1, 0));

        var catcher = Obj("catcher", y: -2.5f, sprite: "catcher");
        Box3D(catcher, 2, 1, 2);
        var player = catcher.AddComponent<Player1Controller>();
        player.moveDistance = 8;
        player.boundary = new Vector2(-5, 5);
        var fireworks = new[] { Obj("firework1", catcher, -1), Obj("firework2", catcher, 1) };
        foreach (var firework in fireworks) firework.AddComponent<ParticleSystem>();
        Set(player, "firework", fireworks);
        var fix = Obj("background", z: 10, sprite: "background").AddComponent<ScreenFix>();
        fix.defaultRationX = 16;
        fix.defaultRationY = 9;

        UIButton("Back", game.Back);
        UIButton("Next", game.Next);
        UIButton("rePlay", game.rePlay);
    }

    static GameObject CloudLayer(GameObject layer)
    {
        foreach (var x in new[] { -4f, 0f, 4f }) Obj("cloud", layer, x, sprite: "cloudBG");
        return layer;
    }

    static void Play2()
    {
        var game = Obj("GameController");
        game.AddComponent<AudioSource>().clip = new AudioClip { name = "ABCSong" };
        var song = game.AddComponent<Mode2Controller>();
        Set(song, "startPosition", new Vector3(-4.5f, 3, 0));
        var node = Prefab("node");
        node.AddComponent<Animator>().enabled = false;
        Set(song, "node", node);
        Set(song, "nodeContainer", Obj("nodeContainer"));
        Set(song, "noode", Prefab("noode"));
        Set(song, "spawnPos", Obj("spawnPos", x: 8).transform);
        song.charSprites = Art("");
        song.noodeS = new[] { new Sprite { name = "note1" }, new Sprite { name = "note2" }, new Sprite { name = "note3" } };
        song.t = Obj("t").AddComponent<Text>();
        UIButton("Back", song.Back);
        UIButton("Replay", song.Replay);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string sprite = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return g;
    }

    static GameObject Prefab(string name, bool withSprite = true) => Host.Prefab(Obj(name, sprite: withSprite ? name : null));

    /// <summary>One placeholder sprite a letter, named prefix plus the letter.</summary>
    static Sprite[] Art(string prefix) => letters.Select(l => new Sprite { name = prefix + l }).ToArray();

    static BoxCollider2D Box2D(GameObject g, float width, float height)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static Collider Box3D(GameObject g, float width, float height, float depth)
    {
        var box = g.AddComponent<Collider>();
        box.size = new Vector3(width, height, depth);
        return box;
    }

    static void UIButton(string name, Action onClick) => Obj(name).AddComponent<Button>().onClick.AddListener(onClick);

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
