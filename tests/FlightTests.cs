/*
 * Drives the flight level's gameplay scripts against the Gameplay_Script_Handler that Gameplay()
 * returns. The scripts covered are crashes, water, rings, warnings, the countdown timer, the
 * tutorial and the level-end dialogs. The helpers set up shared state. RegisterAxes adds the
 * virtual input axes that a stopped plane is expected to lose. Flying arms a collision detector on
 * the moving player. Timer and Tutorial wire up UI objects. Each test sends trigger or collision
 * messages, advances time through Host, and then asserts on active flags, UI values, engine
 * settings and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

public class FlightTests : Scene
{
    /// <summary>
    /// Virtual axes that are registered before a flight and must all be unregistered once the plane
    /// is stopped.
    /// </summary>
    static readonly string[] Axes = { "Vertical", "Horizontal", "Mouse Y", "Mouse X" };

    static void RegisterAxes()
    {
        foreach (var axis in Axes) CrossPlatformInputManager.RegisterVirtualAxis(axis);
    }

    /// <summary>
    /// Shared outcome of a crash and of a water landing: buttons hidden, axes gone, throttle
    /// scrollbar at zero and the controller immobilized.
    /// </summary>
    static void AssertPlaneStopped(Gameplay_Script_Handler gsh)
    {
        Assert.All(gsh.gamePlayButtons, b => Assert.False(b.activeSelf));
        Assert.All(Axes, a => Assert.False(CrossPlatformInputManager.AxisExists(a)));
        Assert.Equal(0, gsh.throttleBar.GetComponent<Scrollbar>().value);
        Assert.True(gsh.player.GetComponent<AeroplaneController>().Immobilized);
    }

    /// <summary>
    /// Starts the player at (5, 10, 0) moving along z at the given speed, with a detector whose
    /// force limit is 400. The explosion prefab gets a MeshRenderer so the crash test can find the
    /// spawned explosion by that component. One frame is run before any collision is sent.
    /// </summary>
    AirplaneCollisionForce_Detector Flying(Gameplay_Script_Handler gsh, float speed)
    {
        RegisterAxes();
        gsh.explosionPrefab.AddComponent<MeshRenderer>();
        var detector = gsh.player.AddComponent<AirplaneCollisionForce_Detector>();
        detector.collisionForceLimit = 400;
        detector.damagedPlane = Host.Prefab("DamagedPlane");
        detector.damagedPlane.AddComponent<OnDamagedPlaneEnabled>();
        detector.toDisable_PlaneStuff = new[] { Make("Wings", parent: gsh.player) };
        gsh.player.transform.position = new Vector3(5, 10, 0);
        gsh.player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
        Host.Frame();
        return detector;
    }

    [Fact]
    public void FastHitOnSceneryCrashesThePlane()
    {
        var gsh = Gameplay();
        var detector = Flying(gsh, 30);
        // The Environment tag is on the hit object's root, not on the rock itself.
        var rock = Make("Rock", parent: Make("Mountains", "Environment"));
        gsh.player.SendMessage("OnCollisionEnter", new Collision(rock.transform));

        // The explosion appears 2 units above the plane, whose y is 10.
        Assert.Equal(12, Object.FindObjectOfType<MeshRenderer>().transform.position.y);
        Assert.Equal(new Vector3(5, 10, 0), Object.FindObjectOfType<OnDamagedPlaneEnabled>().transform.position);
        Assert.False(detector.toDisable_PlaneStuff[0].activeSelf);
        AssertPlaneStopped(gsh);
        Assert.False(gsh.player.activeSelf);
    }

    [Theory]
    [InlineData(15, "Environment")]
    [InlineData(30, "Untagged")]
    public void SlowHitOrOtherObjectLeavesThePlaneFlying(float speed, string rootTag)
    {
        var gsh = Gameplay();
        Flying(gsh, speed);
        gsh.player.SendMessage("OnCollisionEnter", new Collision(Make("Thing", parent: Make("Root", rootTag)).transform));
        Assert.True(gsh.player.activeSelf);
        Assert.Null(Object.FindObjectOfType<OnDamagedPlaneEnabled>());
        Assert.True(CrossPlatformInputManager.AxisExists("Vertical"));
    }

    [Fact]
    public void WreckFailsTheLevelAfterSixSecondsUnlessRemoved()
    {
        // An active OnDamagedPlaneEnabled fails the level after six seconds: the dialog is hidden
        // at 5.9 and shown by 6.1.
        var gsh = Gameplay();
        var wreck = Make("Wreck").AddComponent<OnDamagedPlaneEnabled>();
        Host.Run(5.9f);
        Assert.False(gsh.levelFailDialog.activeSelf);
        Host.Run(0.2f);
        Assert.True(gsh.levelFailDialog.activeSelf);

        // On a fresh level, disabling the wreck at 3 seconds keeps the dialog hidden past the
        // six-second mark.
        gsh = Gameplay();
        wreck = Make("Wreck").AddComponent<OnDamagedPlaneEnabled>();
        Host.Run(3);
        wreck.gameObject.SetActive(false);
        Host.Run(4);
        Assert.False(gsh.levelFailDialog.activeSelf);
    }

    [Fact]
    public void PlaneInWaterSinksAndFailsTheLevel()
    {
        var gsh = Gameplay();
        RegisterAxes();
        // The plane camera needs an AutoCam with a target so the water handler has a Target to
        // clear.
        gsh.planeCamera = Make("PlaneCamera");
        gsh.planeCamera.AddComponent<AutoCam>().SetTarget(gsh.player.transform);
        var water = Make("Water").AddComponent<WaterCollider_Handler>();
        water.SendMessage("OnTriggerEnter", Body("Body", gsh.player));

        // The water stops the plane just as a crash does, then fails the level after four seconds
        // (hidden at 3.9, shown by 4.1).
        AssertPlaneStopped(gsh);
        Assert.Null(gsh.planeCamera.GetComponent<AutoCam>().Target);
        Host.Run(3.9f);
        Assert.False(gsh.levelFailDialog.activeSelf);
        Host.Run(0.2f);
        Assert.True(gsh.levelFailDialog.activeSelf);
    }

    [Fact]
    public void RingPlaysDingOpensNextRingAndGoes()
    {
        var gsh = Gameplay();
        Sound();
        var next = Make("Ring (2)", active: false);
        next.AddComponent<RingCollisionEnabler>();
        var ring = Make("Ring (1)").AddComponent<RingCollisionEnabler>();
        ring.nextRing = next;
        // Creating Ring (1) is enough to make it the current checkpoint.
        Assert.Equal(ring.transform, gsh.nextcheckpointtransorm);

        // Passing the ring plays ding on source 2, activates nextRing and moves the checkpoint
        // there. The ring is destroyed one frame later, and a destroyed Unity object compares
        // equal to null.
        ring.SendMessage("OnTriggerEnter", Body("Wing", gsh.player));
        Assert.Equal("ding", Source(2).clip.name);
        Assert.True(next.activeSelf);
        Assert.Equal(next.transform, gsh.nextcheckpointtransorm);
        Host.Frame();
        Assert.True(ring == null);
        Assert.Equal(40, gsh.player.GetComponent<AeroplaneController>().MaxEnginePower);
    }

    [Fact]
    public void LevelSixThirdRingFailsTheEngineOnce()
    {
        // In level 6, Ring (3) fails the engine. The message is sent twice to prove the effect
        // happens once.
        var gsh = Gameplay(6);
        var ring = Make("Ring (3)").AddComponent<RingCollisionEnabler>();
        var wing = Body("Wing", gsh.player);
        ring.SendMessage("OnTriggerEnter", wing);
        ring.SendMessage("OnTriggerEnter", wing);

        // Two children means the player's existing child plus a single smoke clone, so the second
        // pass added nothing.
        Assert.Equal(2, gsh.player.transform.childCount);
        var smoke = gsh.player.transform.GetChild(1);
        Assert.Equal("EngineSmoke(Clone)", smoke.name);
        // The smoke is placed at local z of about 10.95, MaxEnginePower drops to 15 and the
        // propeller animator is switched off.
        Assert.Equal(10.95f, smoke.localPosition.z, 0.01);
        Assert.Equal(15, gsh.player.GetComponent<AeroplaneController>().MaxEnginePower);
        Assert.False(gsh.player.GetComponent<AeroplanePropellerAnimator>().enabled);
    }

    [Fact]
    public void WarningShowsForThreeSecondsThenOpensThePath()
    {
        var panel = Make("Warning", active: false);
        Make("Text", parent: panel).AddComponent<Text>();
        var warning = Make("WarningZone").AddComponent<ShowWarning>();
        warning.warningText = panel;
        warning.warningMsg = "Turn back";
        warning.EnableOtherPath = true;
        warning.nextRing = Make("Ring", active: false);

        // Entering shows the panel with warningMsg written to its first child's Text. The panel
        // hides after three seconds and, with EnableOtherPath set, nextRing is activated.
        warning.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(panel.activeSelf);
        Assert.Equal("Turn back", panel.transform.GetChild(0).GetComponent<Text>().text);
        Host.Run(3.1f);
        Assert.False(panel.activeSelf);
        Assert.True(warning.nextRing.activeSelf);
    }

    /// <summary>
    /// The Animator starts disabled so the low-time warning can be seen switching it on. mm_ss
    /// selects mm:ss text; otherwise whole seconds are shown.
    /// </summary>
    static TimeScript Timer(float seconds, bool mm_ss)
    {
        var timer = Make("Timer").AddComponent<TimeScript>();
        timer.TimerText = Make("TimerText").AddComponent<Text>();
        timer.TimerText.gameObject.AddComponent<Animator>().enabled = false;
        timer.TimerVal = seconds;
        timer.mm_ss = mm_ss;
        return timer;
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndFailsAtZero()
    {
        var gsh = Gameplay();
        // From 31 seconds: after one second the text is 00:30 in its normal colour, after two it
        // is 00:29 in red with the animator on. The warning therefore starts between 30 and 29
        // seconds left.
        var timer = Timer(31, true);
        Host.Run(1);
        Assert.Equal("00:30", timer.TimerText.text);
        Assert.NotEqual(Color.red, timer.TimerText.color);
        Host.Run(1);
        Assert.Equal("00:29", timer.TimerText.text);
        Assert.Equal(Color.red, timer.TimerText.color);
        Assert.True(timer.TimerText.GetComponent<Animator>().enabled);
        // Running out of time fails the level. Extra time keeps both the text and TimerVal at
        // zero.
        Host.Run(29);
        Assert.True(gsh.levelFailDialog.activeSelf);
        Host.Run(3);
        Assert.Equal("00:00", timer.TimerText.text);
        Assert.Equal(0, timer.TimerVal);
    }

    [Fact]
    public void TimerShowsPlainSeconds()
    {
        Gameplay();
        // Without mm_ss, 125 shows as 125 after one frame and as 124 after a second.
        var timer = Timer(125, false);
        Host.Frame();
        Assert.Equal("125", timer.TimerText.text);
        Host.Run(1);
        Assert.Equal("124", timer.TimerText.text);
    }

    /// <summary>
    /// The arrow is an inactive child of the throttle and is returned through arrow. The disabled
    /// BoxCollider and the enabled SphereCollider are the pair that level 2 swaps.
    /// </summary>
    static TutorialScript_Handler Tutorial(out GameObject arrow)
    {
        var throttle = Make("Throttle").AddComponent<Scrollbar>();
        Make("Handle", parent: throttle.gameObject);
        arrow = Make("Arrow", parent: throttle.gameObject, active: false);
        arrow.AddComponent<Animator>();
        var tutorial = Make("Tutorial").AddComponent<TutorialScript_Handler>();
        tutorial.throttle = throttle;
        tutorial.gameObject.AddComponent<BoxCollider>().enabled = false;
        tutorial.gameObject.AddComponent<SphereCollider>();
        tutorial.startClickHand = Make("StartHand", active: false);
        tutorial.keepMobileStable = Make("KeepStable", active: false);
        tutorial.displayRotateHands = Make("RotateHands", active: false);
        tutorial.leftRight = Make("LeftRight", active: false);
        return tutorial;
    }

    [Fact]
    public void TutorialGuidesTheThrottle()
    {
        var gsh = Gameplay();
        gsh.throttleBar.GetComponent<Scrollbar>().value = 0;
        var tutorial = Tutorial(out var arrow);
        // With the throttle at zero, the keep-stable hint shows first. After two seconds the start
        // hand appears and the arrow is set to up, but stays hidden until the start button event.
        Host.Frame();
        Assert.True(tutorial.keepMobileStable.activeSelf);
        Host.Run(2);
        Assert.False(tutorial.keepMobileStable.activeSelf);
        Assert.True(tutorial.startClickHand.activeSelf);
        Assert.True(arrow.GetComponent<Animator>().GetBool("up"));
        Assert.False(arrow.activeSelf);

        tutorial.clickStartButton_Event();
        Host.Frame();
        Assert.True(arrow.activeSelf);
        // Raising the throttle hides the arrow and saves TutorialState 1.
        tutorial.throttle.value = 1;
        Host.Run(0.1f);
        Assert.False(arrow.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialState"));

        tutorial.throttle.value = 0;
        // Entering the trigger with the throttle back at zero shows the arrow again with down set,
        // until the throttle is raised.
        tutorial.SendMessage("OnTriggerEnter", Body("Wing", gsh.player));
        Host.Frame();
        Assert.True(arrow.activeSelf);
        Assert.True(arrow.GetComponent<Animator>().GetBool("down"));
        tutorial.throttle.value = 1;
        Host.Run(0.1f);
        Assert.False(arrow.activeSelf);
    }

    [Fact]
    public void LevelTwoTutorialShowsSteeringHints()
    {
        var gsh = Gameplay(2);
        var tutorial = Tutorial(out var arrow);
        // Level 2 enables the box collider and disables the sphere.
        Host.Frame();
        Assert.True(tutorial.GetComponent<BoxCollider>().enabled);
        Assert.False(tutorial.GetComponent<SphereCollider>().enabled);

        tutorial.SendMessage("OnTriggerEnter", Body("Wing", gsh.player));
        // The rotate-hands hint is up by 4.1 seconds. Four seconds later leftRight replaces it,
        // and that hides four seconds after that; down is never set on the arrow.
        Host.Run(4.1f);
        Assert.True(tutorial.displayRotateHands.activeSelf);
        Host.Run(4);
        Assert.False(tutorial.displayRotateHands.activeSelf);
        Assert.True(tutorial.leftRight.activeSelf);
        Host.Run(4);
        Assert.False(tutorial.leftRight.activeSelf);
        Assert.False(arrow.GetComponent<Animator>().GetBool("down"));
    }

    [Fact]
    public void LevelEndsOnceAndCompletingUnlocksTheNext()
    {
        var store = Store();
        var gsh = Gameplay(3);
        gsh.hide_all_game_play_buttons();
        Assert.False(gsh.throttleBar.activeSelf);
        gsh.show_all_game_play_buttons();
        Assert.True(gsh.throttleBar.activeSelf);

        // Completing level 3 shows the dialog, hides the gameplay buttons, plays complete on
        // source 3, brings the coins to 200 and sets unlockLevel to 4.
        gsh.level_complete_dailoug();
        Assert.True(gsh.levelCompleteDialog.activeSelf);
        Assert.False(gsh.throttleBar.activeSelf);
        Assert.Equal("complete", Source(3).clip.name);
        Assert.Equal(200, store.getTotalCoins());
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));

        // A second completion and a later fail change nothing: the coins stay at 200 and the fail
        // dialog stays hidden, so only the first level end counts.
        gsh.level_complete_dailoug();
        gsh.level_fail_dailoug();
        Assert.Equal(200, store.getTotalCoins());
        Assert.False(gsh.levelFailDialog.activeSelf);
    }
}
