/*
 * Fills EngineHost's build list in index order: the splash with the ADManager is 0, the menu 1,
 * truck selection 2, the level list 3, and levels 1 to 15 are 4 to 18. Each builder makes named
 * and tagged objects through Make, sets script fields to them and adds Buttons whose onClick is a
 * script method. Program's click command can then press them by name. Components added inside a
 * builder are not woken until it returns, so fields set right after AddComponent are in place
 * before Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, built in code in place of Unity's scene files: each scene holds the objects its
/// scripts look up, call or need, and the buttons that reach the scripts' public methods.
/// </summary>
public static class Scenes
{
    public static void Fill()
    {
        EngineHost.Scenes.Add(("Splash", () => Make("ADManager").AddComponent<ADManager>()));
        EngineHost.Scenes.Add(("Menu", Menu));
        EngineHost.Scenes.Add(("TruckSelection", TruckSelectionScene));
        EngineHost.Scenes.Add(("Levels", Levels));
        // Level n gets index 3 + n and a limit of 45 + 5n seconds: level 1 is index 4 with 50 s,
        // level 15 is index 18 with 120 s.
        for (int level = 1; level <= 15; level++)
        {
            // time is a new local on each pass, so each lambda keeps its own level's limit instead
            // of sharing the loop variable.
            int time = 45 + 5 * level;
            EngineHost.Scenes.Add(("level " + level, () => Level(time)));
        }
    }

    static void Menu()
    {
        // The buttons are children of the Buttons and ExitPanel objects, so deactivating a panel
        // hides its buttons from GameObject.Find and from the click command.
        var start = Make("Menu").AddComponent<StartScene>();
        start.buttons = Make("Buttons");
        Button("Play", start.buttons, start.Play);
        Button("Rate", start.buttons, start.Rate);
        Button("More", start.buttons, start.More);
        start.exitPanel = Make("ExitPanel");
        Button("Yes", start.exitPanel, start.Yes);
        Button("NO", start.exitPanel, start.NO);
        var prompt = Make("Exit");
        prompt.AddComponent<Animator>();
        var exit = prompt.AddComponent<Exit>();
        Button("Exit Yes", prompt, exit.Yes);
        Button("Exit No", prompt, exit.No);
    }

    static void TruckSelectionScene()
    {
        // The camera object carries TruckSelection and is also handed to it as its camera field.
        var camera = Make("Camera", null, new Vector3(0, 2.2f, 0.69f));
        var selection = camera.AddComponent<TruckSelection>();
        selection.camera = camera;
        Button("Select", null, selection.Select).tag = "Select";
        Button("L", null, selection.Backward).tag = "L";
        Button("R", null, selection.Next).tag = "R";
        // Each of these objects is named after its own tag.
        foreach (var name in new[] { "1-10", "1-15", "T1", "T2", "T3" }) Tagged(name, name);
    }

    static void Levels()
    {
        var list = Make("Level List");
        for (int level = 1; level <= 15; level++)
        {
            // "level 1" loads index 4, which matches where Fill puts level 1.
            int index = 3 + level;
            Button("level " + level, list, () => Application.LoadLevel(index));
        }
    }

    /// <summary>
    /// The truck starts at the origin heading along +z; the way ahead bends right between two rows of
    /// cones to the endpoint. The trailer stands behind the truck and the load beside the way.
    /// </summary>
    static void Level(int seconds)
    {
        // The truck's name comes from TruckSelection's static flags, blue before green, red
        // otherwise. Being static, they carry over from the selection scene into the level.
        var truck = Make(TruckSelection.blue ? "Blue Truck" : TruckSelection.green ? "Green Truck" : "Red Truck");
        truck.tag = "Truck";
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<AudioSource>();
        // With the cones' radius 0.5, the truck touches a cone when the centres are closer than 2.
        truck.AddComponent<SphereCollider>().radius = 1.5f;
        var control = truck.AddComponent<CarUserControl>();
        // The brake lights and the hitch are children of the truck, so they follow its moves and
        // turns.
        control.light1 = Make("Brake Light L", truck, new Vector3(-0.8f, 1, -3)).AddComponent<Light>();
        control.light2 = Make("Brake Light R", truck, new Vector3(0.8f, 1, -3)).AddComponent<Light>();
        control.transmission_switich_sound = new AudioClip("gear", 0.4f);
        var main = truck.AddComponent<gamemain>();
        main.crashsound = new AudioClip("crash", 1.5f);
        main.levelcleared = new AudioClip("level cleared", 2f);
        var hitch = Make("Hitch Point", truck, new Vector3(0, 0.5f, -3));

        // The level's time limit from Fill goes to the Timer.
        Make("Timer").AddComponent<Timer>().targetTime = seconds;
        Make("Audio").AddComponent<AudioSource>();
        Tagged("Ready", "Ready").AddComponent<Text>();
        Tagged("Clock", "Timer").AddComponent<Text>();
        Tagged("GO", "GO").AddComponent<Text>();

        Make("Panel");
        Button("Pause", null, main.Paused);
        var paused = Tagged("Paused", "Paused");
        Button("Resume", paused, main.Resume);
        Button("Home", paused, main.Home);
        var failed = Tagged("Failed", "Failed");
        Button("Replay", failed, main.Replay);
        Button("Levels", failed, main.Levels);
        Button("Next", Tagged("Success", "Success"), main.Next);
        Tagged("Warning", "Warning");

        // Each row puts two cones 5 either side of the middle of the way. For (3, 34) they stand
        // at x = -2 and x = 8, so the truck's centre can stray up to 3 from the middle before a
        // cone collision starts.
        foreach (var (x, z) in Way)
        {
            Collider(Make("Cone", null, new Vector3(x - 5, 0, z)), 0.5f).tag = "cone";
            Collider(Make("Cone", null, new Vector3(x + 5, 0, z)), 0.5f).tag = "cone";
        }
        // The endpoint at (7, 46) with radius 1.5 is reached when the truck's centre comes within
        // 3 of it.
        Collider(Make("Endpoint", null, new Vector3(EndX, 0, EndZ)), 1.5f).tag = "endpoint";

        // The trailer's centre is at z = -12 and the truck's hitch at z = -3. The joint point at z
        // = -7.5 lies halfway between, with CUBE1 just ahead of it at -7.2.
        var trailer = Make("Trailer", null, new Vector3(0, 0, -12));
        trailer.AddComponent<Rigidbody>();
        var hitching = trailer.AddComponent<childmakerb>();
        hitching.c = trailer.AddComponent<ConfigurableJoint>();
        hitching.jointpoint = Make("Joint Point", trailer, new Vector3(0, 0.5f, -7.5f)).transform;
        hitching.TargetPoint = hitch.transform;
        hitching.TargetVehicle = truck.transform;
        hitching.CUBE1 = Make("CUBE1", trailer, new Vector3(0, 0.5f, -7.2f));
        // Only style 9 gets a distinct name, so a GUI.Button drawn with it appears in Show as
        // "button hitch".
        hitching.myskin = new GUISkin { customStyles = new GUIStyle[10] };
        for (int i = 0; i < 10; i++) hitching.myskin.customStyles[i] = new GUIStyle { name = i == 9 ? "hitch" : "style " + i };

        // The load at (-3, 0, 6) is about 6.7 from the truck's start, more than the 2.75 the two
        // radii need, so it does not collide at once.
        var load = Collider(Make("Load", null, new Vector3(-3, 0, 6)), 1.25f);
        load.AddComponent<Rigidbody>();
        load.AddComponent<childmaker>().c = load.AddComponent<ConfigurableJoint>();
    }

    /// <summary>The middle of the way at each row of cones.</summary>
    static readonly (float x, float z)[] Way = { (0, 10), (0, 16), (0.5f, 22), (1.5f, 28), (3, 34), (5, 40) };
    const float EndX = 7, EndZ = 46;

    /// <summary>
    /// The position is set before the parent, and setting a parent keeps the world position, so
    /// positions given here are world positions, not offsets from the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
    {
        var made = new GameObject(name);
        made.transform.position = position;
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// The GameObject is returned so callers can tag it or parent other objects to it.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var button = Make(name, parent);
        button.AddComponent<Button>().onClick = onClick;
        return button;
    }

    static GameObject Tagged(string name, string tag)
    {
        var made = Make(name);
        made.tag = tag;
        return made;
    }

    static GameObject Collider(GameObject made, float radius)
    {
        made.AddComponent<SphereCollider>().radius = radius;
        return made;
    }
}
