// The start: does the engine's part for the splash scene and one flight level, flies the plane
// through the rings and into a mountain, and prints what the game did.
// Usage: dotnet run --project example -- [LEVEL=1] [SPEED=30]
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Aeroplane;

static class Program
{
    /// <summary>
    /// A new object is already active in this engine, so SetActive(true) changes nothing. Passing
    /// false leaves the object inactive, and any components added to it afterwards get no Awake or
    /// OnEnable until it is switched on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static void Main(string[] args)
    {
        // The arguments are positional. A value that is not a number makes Parse throw before any
        // object is made.
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        float speed = args.Length > 1 ? float.Parse(args[1]) : 30;

        // The splash scene: the sound manager, kept across loads, and the splash movie.
        var sound = Make("SoundManager").AddComponent<SoundManager_Script>();
        // These four AudioSources become children 0 to 3 of the sound manager, in this order. The
        // music line reads child 0's clip and the closing line reads child 3's, so the order
        // matters.
        for (int i = 0; i < 4; i++) Make("Source" + i, sound.gameObject).AddComponent<AudioSource>();
        sound.volumeSilder = Make("Volume").AddComponent<Slider>();
        sound.musicSilder = Make("Music").AddComponent<Slider>();
        sound.gpSound = new AudioClip("gameplay music", 60);
        sound.dingSound = new AudioClip("ding", 0.5f);
        sound.levelFail = new AudioClip("level fail", 2);
        Make("Splash").AddComponent<SplashVideo>().vitalSplash = true;
        Host.Frame();

        // The level's scene, built once the splash has loaded the next one.
        Console.WriteLine("Level " + level + " (scene " + SceneManager.GetActiveScene().buildIndex + ")");
        // The component is added to an active object in the scene, so it gets Awake at once and
        // the static gsh is set before the plane's scripts exist. Its Start waits for the next
        // frame.
        var gsh = Make("Gameplay").AddComponent<Gameplay_Script_Handler>();
        gsh.selectedLevel_Prefs = level;
        gsh.lbconfig = new LevelConfig[11];
        // Every one of the eleven configs has Airplanemode set, so whichever entry is read
        // describes a plane level.
        for (int i = 0; i < gsh.lbconfig.Length; i++) gsh.lbconfig[i] = new LevelConfig { Airplanemode = true };
        gsh.throttleBar = Make("Throttle");
        gsh.throttleBar.AddComponent<Scrollbar>().value = 1;
        gsh.gamePlayButtons = new[] { gsh.throttleBar, Make("Steering") };
        // Both dialogs start hidden. The closing loop ends early once the fail dialog turns
        // active.
        gsh.levelFailDialog = Make("LevelFail", active: false);
        gsh.levelCompleteDialog = Make("LevelComplete", active: false);
        // Prefabs stay outside the scene and their components get no messages. Only a copy made by
        // Instantiate is live.
        gsh.explosionPrefab = Host.Prefab("Explosion");
        gsh.engineExplosion = Host.Prefab("EngineExplosion");
        gsh.engineSmoke = Host.Prefab("EngineSmoke");
        foreach (var axis in new[] { "Vertical", "Horizontal", "Mouse Y", "Mouse X" }) CrossPlatformInputManager.RegisterVirtualAxis(axis);

        var plane = gsh.player = Make("Plane");
        plane.tag = "Player";
        var body = plane.AddComponent<Rigidbody>();
        var wings = plane.AddComponent<BoxCollider>();
        var controller = plane.AddComponent<AeroplaneController>();
        plane.AddComponent<AeroplanePropellerAnimator>();
        var detector = plane.AddComponent<AirplaneCollisionForce_Detector>();
        detector.collisionForceLimit = 400;
        detector.damagedPlane = Host.Prefab("DamagedPlane");
        // The component on the prefab is not woken here. Each instantiated copy gets its own Awake
        // and OnEnable.
        detector.damagedPlane.AddComponent<OnDamagedPlaneEnabled>();
        detector.toDisable_PlaneStuff = new[] { Make("PlaneBody", plane) };
        var particles = plane.AddComponent<SpeedParticlesEnabler>();
        particles.speedParticles = Make("SpeedParticles", plane, false);

        var rings = new RingCollisionEnabler[4];
        // The rings are built last to first so that ring i can point at ring i + 1, which already
        // exists. They sit at height 50 and z = 200, 400, 600 and 800. Only the first ring starts
        // active.
        for (int i = rings.Length - 1; i >= 0; i--)
        {
            var ring = Make("Ring (" + (i + 1) + ")", active: i == 0);
            ring.transform.position = new Vector3(0, 50, 200 * (i + 1));
            rings[i] = ring.AddComponent<RingCollisionEnabler>();
            // The last ring keeps a null nextRing, which the flight loop prints as none.
            if (i + 1 < rings.Length) rings[i].nextRing = rings[i + 1].gameObject;
        }

        var timer = Make("Timer").AddComponent<TimeScript>();
        timer.TimerText = Make("TimerText").AddComponent<Text>();
        timer.TimerText.gameObject.AddComponent<Animator>().enabled = false;
        timer.TimerVal = 40;
        timer.mm_ss = true;
        var mountain = Make("Mountain");
        mountain.tag = "Environment";
        var rock = Make("Rock", mountain);
        // This frame runs Start on every object made since the splash frame, before the music and
        // the timer are read.
        Host.Frame();
        Console.WriteLine("Music: " + sound.transform.GetChild(0).GetComponent<AudioSource>().clip.name + "; timer " + timer.TimerText.text);

        // The flight: through each ring at 35 units a second, then into the mountain.
        body.velocity = new Vector3(0, 0, 35);
        foreach (var ring in rings)
        {
            // Two seconds at 0.02 per frame is 100 frames. Velocity alone moves nothing in this
            // engine, so the plane is then placed on the ring by hand.
            Host.Run(2);
            plane.transform.position = ring.transform.position;
            // The engine power is sampled before the pass, so any change made while handling the
            // ring shows up below as an engine failure.
            float power = controller.MaxEnginePower;
            // SendMessage reaches nothing on an inactive object. A later ring therefore reacts
            // only if an earlier pass switched it on.
            ring.SendMessage("OnTriggerEnter", wings);
            // The checkpoint is read only when the ring has a next one.
            Console.WriteLine(ring.name + " passed: next checkpoint " + (ring.nextRing != null ? gsh.nextcheckpointtransorm.name : "none")
                + "; speed particles " + (particles.speedParticles.activeSelf ? "on" : "off") + "; timer " + timer.TimerText.text);
            if (controller.MaxEnginePower != power)
                Console.WriteLine("Engine failure: smoke on the plane, engine power " + controller.MaxEnginePower);
        }

        body.velocity = new Vector3(0, 0, speed);
        Host.Frame();
        Console.WriteLine("Plane hits the mountain at speed " + speed + "; speed particles " + (particles.speedParticles.activeSelf ? "on" : "off"));
        // The contact carries the rock, which is a child of the tagged Mountain, not the Mountain
        // itself.
        plane.SendMessage("OnCollisionEnter", new Collision(rock.transform));
        Console.WriteLine(plane.activeSelf ? "No crash: the plane flies on" : "Crash: explosion and wreck at " + plane.transform.position);

        // This runs at most 60 one-second steps and stops as soon as the fail dialog opens. Every
        // tenth second prints the timer.
        for (int second = 1; second <= 60 && !gsh.levelFailDialog.activeSelf; second++)
        {
            Host.Run(1);
            if (second % 10 == 0) Console.WriteLine("Timer " + timer.TimerText.text);
        }
        // If child 3 has no clip, clip?.name is null and the concatenation prints nothing after
        // "sound:".
        Console.WriteLine("Timer " + timer.TimerText.text + "; level fail dialog " + (gsh.levelFailDialog.activeSelf ? "open" : "closed")
            + "; sound: " + sound.transform.GetChild(3).GetComponent<AudioSource>().clip?.name);
    }
}
