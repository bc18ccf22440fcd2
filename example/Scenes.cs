using System;
using System.Collections.Generic;
using System.Reflection;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The build settings' scenes, each built in code with its objects and serialized fields, as loading it would.
// Prefabs and assets are blank placeholders that carry a name.
public static class Scenes
{
    public static readonly AudioMixer mixer = new AudioMixer { name = "MainMixer" };

    public static void Register()
    {
        mixer.GetFloat("volume", out var volume);
        mixer.SetFloat("volume", volume);
        SceneManager.buildSettings["mainmenu"] = MainMenu;
        SceneManager.buildSettings["Options"] = Options;
        SceneManager.buildSettings["Prototype"] = Prototype;
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    // Adds a component and sets its serialized fields by name, private ones too.
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var component = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return g;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static TextMeshProUGUI Text(string name, GameObject parent) => Add<TextMeshProUGUI>(Make(name, parent: parent));

    static Animator Animate(GameObject g, params (string parameter, string state)[] states)
    {
        var animator = Add<Animator>(g);
        foreach (var (parameter, state) in states) animator.states[parameter] = state;
        return animator;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static audio MenuAudio()
    {
        var g = Make("MenuAudio");
        return Add<audio>(g, "myFx", Add<AudioSource>(g), "hover", Clip("hover"), "click", Clip("click"), "exit", Clip("back"));
    }

    static GameObject MenuButton(string name, audio sounds, params Action[] onClick)
    {
        var g = Make(name);
        var button = Add<Button>(g);
        foreach (var call in onClick) button.onClick.AddListener(call);
        Add<EventTrigger>(g).pointerEnter.AddListener(sounds.HoverSound);
        return g;
    }

    static void MainMenu()
    {
        var sounds = MenuAudio();
        var scenes = Add<changeScene>(Make("Canvas"));
        var panel = Hidden(Make("CreditsPanel"));
        Add<creditsoff>(panel, "gameobject", panel);
        var play = MenuButton("Play", sounds, scenes.playGame);
        Add<playsound>(play, "sound", Clip("play"));
        var label = Add<spawnlabel>(play, "go", Hidden(Make("PlayLabel")));
        play.GetComponent<EventTrigger>().pointerEnter.AddListener(label.show);
        play.GetComponent<EventTrigger>().pointerExit.AddListener(label.hide);
        MenuButton("Options", sounds, sounds.ClickSound, scenes.GotoOptionsScene);
        MenuButton("Quit", sounds, sounds.ClickSound, scenes.EndGame);
        var credits = MenuButton("Credits", sounds, sounds.ClickSound);
        credits.GetComponent<Button>().onClick.AddListener(Add<creditson>(credits, "go", panel).dostuff);
    }

    static void Options()
    {
        var sounds = MenuAudio();
        var scenes = Add<changeScene>(Make("Canvas"));
        var fullscreen = Add<Toggle>(Make("Fullscreen"));
        fullscreen.isOn = Screen.fullScreen;
        fullscreen.onValueChanged.AddListener(Add<SettingMenu>(fullscreen.gameObject).SetFullscreen);
        var level = Add<TMP_Dropdown>(Make("Quality"));
        level.AddOptions(new List<string> { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
        level.value = QualitySettings.GetQualityLevel();
        var setLevel = Add<quality>(level.gameObject, "sound", Clip("select"));
        level.onValueChanged.AddListener(index => setLevel.giveint());
        var resolution = Add<TMP_Dropdown>(Make("Resolution"));
        var setResolution = Add<reso>(resolution.gameObject, "resolutionDropdown", resolution, "sound", Clip("select"));
        resolution.onValueChanged.AddListener(index => setResolution.giveint());
        var volume = Add<Slider>(Make("Volume"));
        mixer.GetFloat("volume", out var current);
        volume.value = current;
        var setVolume = Add<volumes>(volume.gameObject, "audioMixer", mixer);
        volume.onValueChanged.AddListener(value => setVolume.givefloat());
        MenuButton("Back", sounds, sounds.backkSound, scenes.GotoMenuScene);
    }

    static GameObject Loot(string name, int value, float rarity)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        (item.name, item.value, item.rarity) = (name, value, rarity);
        var g = Box(Make(name, tag: "Item"), 2, 2, 2, true);
        Add<ItemHolder>(g, "item", item);
        Engine.Prefab(g);
        return g;
    }

    static GameObject Player()
    {
        var player = Box(Make("Player", -43, 1, -4, tag: "Player"), 1, 2, 1);
        Add<Rigidbody>(player);
        Add<AudioSource>(player);
        var animator = Animate(player, ("isWalking", "Walk"));
        var view = Make("Camera", -43, 1, -14, player);
        var movement = Add<CharacterMovement>(player, "animator", animator, "playerGraphics", Make("Graphics", -43, 1, -4, player),
            "walkSounds", new[] { Clip("step1"), Clip("step2") });
        movement.playerController = Add<PlayerController>(player, "text", Text("Points", player), "inventoryText", Text("Inventory", player),
            "animator", animator, "bag", Make("Bag", -43, 1.5f, -4.5f, player), "hitPartikel", Hidden(Make("HitParticles", -43, 2, -4, player)),
            "hitSound", Clip("hit"), "pickupSound", Clip("pickup"), "items", new List<Item>());
        Add<NetworkPlayer>(player, "timeText", Text("Time", player));
        var camera = Add<Camera>(view);
        var orbit = Add<CameraController>(view, "transformPoint", player.transform, "moveByMouse", true, "lookAtPlayer", true);
        Add<NetworkScriptDisable>(player, "componentsToDisable", new Behaviour[] { movement, camera, orbit });
        Engine.Prefab(player);
        return player;
    }

    // The level: the player starts at (-43, 1, -4) on a floor that ends 7 units to the west. Eastward lie the loot's spawn
    // points, the DeliverZone and the Katapult; north the dog alarm, northeast the guard's path, south the hazard lanes.
    static void Prototype()
    {
        var view = Make("Main Camera", -43, 12, -16, tag: "MainCamera");
        Add<Camera>(view);
        Add<Kamera>(view, "mat", new Material { name = "Toon" });
        Add<ToonLightDirection>(Make("Directional Light")).transform.rotation = Quaternion.Euler(50, -30, 0);
        Box(Make("Floor", -30, -1, 0), 40, 2, 30);
        Box(Make("Wall", -30, 1.5f, 15.5f, tag: "Wall"), 40, 3, 1);
        Box(Make("Wall", -48.5f, 1, -11, tag: "Wall"), 1, 2, 5);
        Box(Make("Wall", -29.5f, 1, -11, tag: "Wall"), 1, 2, 5);

        var network = Make("NetworkManager");
        Add<NetworkManager>(network, "playerPrefab", Player());
        Add<NetworkStartGame>(network);

        var points = new List<GameObject>();
        foreach (var z in new[] { -5, -4, -3 }) points.Add(Add<Gizmo>(Make("SpawnPoint", -40, 1, z)).gameObject);
        var itemSpawner = Make("ItemSpawner");
        Add<NetworkSpawner>(itemSpawner, "items", new List<GameObject> { Loot("Gold", 5, 0), Loot("Diamond", 20, 0.5f) }, "spawnPoints", points);

        var zone = Box(Make("DeliverZone", -36, 1, -4), 2, 2, 2, true);
        Add<AudioSource>(zone);
        Add<DeliverZone>(zone, "deliverySound", Clip("delivery"));
        Box(Make("Katapult", -32, 1, -4, tag: "Katapult"), 2, 2, 2, true);

        var guard = Box(Box(Make("Guard", -28, 1, 2), 1, 2, 1), 6, 2, 6, true);
        Add<AudioSource>(guard);
        Add<Guard>(guard, "agent", Add<NavMeshAgent>(guard, "speed", 5f, "acceleration", 5f), "rb", Add<Rigidbody>(guard),
            "animator", Animate(guard, ("SeePlayer", "Armature|Run"), ("LookAround", "Armature|LookAround"), ("Attack", "Armature|Attack")),
            "path", new[] { new Vector3(-28, 1, 2), new Vector3(-20, 1, 2) }, "laughingSound", Clip("laugh"), "punchSound", Clip("punch"));

        var dog = Make("Dog");
        Add<Dog>(dog, "agent", Add<NavMeshAgent>(dog), "animator", Animate(dog, ("Attack", "Armature|Attack")));
        Engine.Prefab(dog);
        var alarm = Box(Make("DogSpawner", -40, 1, 6), 4, 2, 4, true);
        Add<AudioSource>(alarm);
        Add<DogSpawner>(alarm, "SpawnPoints", new[] { Make("DogPoint", -46, 1, 12), Make("DogPoint", -34, 1, 12) }, "dog", dog, "sirens", Clip("siren"));

        var hazard = Box(Make("Hazard"), 1, 1, 1);
        Add<Rigidbody>(hazard);
        Add<MoveInDir>(hazard, "direction", MoveInDir.Direction.Right);
        Engine.Prefab(hazard);
        Add<Spawner>(Make("Spawner", -39, 0.5f, -11), "spwanObject", hazard, "StartX", -31f, "EndX", -47f, "spawns", new[] { -10f, -12f });

        var platform = Make("Platform", -20, 3, -12);
        Add<MoveScript>(platform, "points", new[] { new Vector3(-20, 3, -12), new Vector3(-14, 3, -12) }, "speed", 2f, "maxPoints", 2);
        Add<RotateToPoint>(Make("Turret", -17, 1, -6), "target", platform.transform, "speed", 1f);
        var runner = Make("Runner", -45, 1, 0);
        Add<AIMove>(runner, "agent", Add<NavMeshAgent>(runner), "aiState", AIState.foundrandomItem);

        var end = Hidden(Make("EndScreen"));
        var endScreen = Add<EndScreenCanvas>(end);
        Add<Button>(Make("MainMenu", parent: end)).onClick.AddListener(endScreen.LoadMainMenu);
        Add<GameController>(Make("GameController"), "players", new List<GameObject>(), "endGameCanvas", end,
            "winnerText", Text("Winner", end), "itemSpawner", itemSpawner);
    }
}
