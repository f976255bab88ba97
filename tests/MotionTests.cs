/*
 * Checks small per-frame scripts, each on its own: a flip book of children, look-at scripts,
 * propeller spin, speed-driven particles, a speed zone acting on a spline mover, rendering driven
 * by visibility, and zones that toggle objects while the player is inside. Time is advanced
 * through Host, and each test asserts the transform or active state that results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MotionTests : Scene
{
    [Fact]
    public void FlipBookShowsChildrenInTurn()
    {
        var book = Make("Book");
        for (int i = 0; i < 3; i++) Make("Page" + i, parent: book);
        book.AddComponent<ActiveDeactiveFbx>();
        // Encodes each page's active flag as 1 or 0, in child order.
        string Shown() { return string.Concat(new[] { 0, 1, 2 }.Select(i => book.transform.GetChild(i).gameObject.activeSelf ? "1" : "0")); }
        // Pages change about every half second, cycling through 011, 001, 100 and 010.
        Host.Run(0.51f);
        Assert.Equal("011", Shown());
        Host.Run(0.5f);
        Assert.Equal("001", Shown());
        Host.Run(0.55f);
        Assert.Equal("100", Shown());
        Host.Run(0.5f);
        Assert.Equal("010", Shown());

        // A book with a single page keeps that page active even after a second has passed.
        var single = Make("Single");
        Make("Page", parent: single);
        single.AddComponent<ActiveDeactiveFbx>();
        Host.Run(1.1f);
        Assert.True(single.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void LookAtScriptsFaceTheirTargets()
    {
        var wreck = Make("Wreck").AddComponent<DamagedPlaneLookAt>();
        wreck.lookAtDestination = Make("Camera").transform;
        wreck.lookAtDestination.position = new Vector3(10, 0, 0);
        var camera = Make("Cam").AddComponent<SimpleCameraLookAt>();
        camera.target = Make("Target").transform;
        camera.target.position = new Vector3(0, -10, 10);
        Host.Frame();
        // A camera at +x turns the wreck to a yaw of 90. A target 10 below and 10 ahead gives the
        // camera a pitch of 45, since a positive x rotation tilts down in Unity.
        Assert.Equal(90, wreck.transform.eulerAngles.y, 0.01);
        Assert.Equal(45, camera.transform.eulerAngles.x, 0.01);
    }

    [Fact]
    public void PropellerSpinsAThousandDegreesASecond()
    {
        var propeller = Make("Plane").AddComponent<RotatePropeller>();
        propeller.rotatePropeller = Make("Propeller").transform;
        Host.Run(0.3f);
        // 0.3 seconds at 1000 degrees per second gives 300 on local z.
        Assert.Equal(300, propeller.rotatePropeller.localEulerAngles.z, 0.1);
    }

    [Fact]
    public void SpeedParticlesFollowSpeedWithADeadBand()
    {
        var plane = Make("Plane").AddComponent<Rigidbody>();
        var enabler = plane.gameObject.AddComponent<SpeedParticlesEnabler>();
        enabler.speedParticles = Make("Particles", active: false);
        // The particles switch on somewhere between 25 and 32, and switch off only somewhere
        // between 25 and 22. So a speed of 25 keeps whichever state came before.
        foreach (var (speed, on) in new[] { (25f, false), (32f, true), (25f, true), (22f, false) })
        {
            plane.velocity = new Vector3(speed, 0, 0);
            Host.Frame();
            Assert.Equal(on, enabler.speedParticles.activeSelf);
        }
    }

    [Fact]
    public void SpeedZoneSetsTheMoverSpeedAndDisablePlaneRemovesIt()
    {
        var mover = Make("NpcPlane").AddComponent<SWS.splineMove>();
        var zone = Make("disableplane").AddComponent<SpeedUp>();
        zone.speed = 12;
        // The zone copies its speed onto the entering splineMove. Around one second later the
        // mover is gone: it is present at 0.9 and removed by 1.1.
        zone.SendMessage("OnTriggerEnter", mover.gameObject.AddComponent<BoxCollider>());
        Assert.Equal(12, mover.speed);
        Host.Run(0.9f);
        // Unity's bool conversion of a component turns false once it is destroyed.
        Assert.True(mover);
        Host.Run(0.2f);
        Assert.False(mover);
    }

    [Fact]
    public void RendererIsOffWhileUnseen()
    {
        var rock = Make("Rock").AddComponent<ObjectvisibleInvisible>();
        var renderer = rock.gameObject.AddComponent<MeshRenderer>();
        // Going unseen sets forceRenderingOff; being seen again clears it and leaves the renderer
        // enabled.
        Host.Seen(rock.gameObject, false);
        Assert.True(renderer.forceRenderingOff);
        Host.Seen(rock.gameObject, true);
        Assert.True(renderer.enabled);
        Assert.False(renderer.forceRenderingOff);
    }

    [Fact]
    public void ZonesFollowThePlayer()
    {
        var boatZone = Make("BoatZone").AddComponent<PlaneTrigger>();
        var boat = boatZone.gameObject.AddComponent<Boat>();
        boat.enabled = false;
        var props = Make("Props").AddComponent<PropsHandler>();
        props.DummyPlanes = Make("DummyPlanes", active: false);
        var player = Body("Player");
        foreach (var inside in new[] { "OnTriggerEnter", "OnTriggerExit" })
        {
            boatZone.SendMessage(inside, player);
            props.SendMessage(inside, player);
            // A Player body entering enables the Boat and activates DummyPlanes; its exit reverses
            // both. A Bus body is ignored.
            Assert.Equal(inside == "OnTriggerEnter", boat.enabled);
            Assert.Equal(inside == "OnTriggerEnter", props.DummyPlanes.activeSelf);
        }
        boatZone.SendMessage("OnTriggerEnter", Body("Bus"));
        Assert.False(boat.enabled);
    }
}
