/*
 * Drives the bus parking level. ParkingHandler fills a parking image while the bus stays in a
 * spot. The spot and sensor triggers record which end of the bus arrived first, passengers walk a
 * path, and the HUD shows controls and hit directions. Bus assembles the scene and runs one frame,
 * and Park sends the trigger messages that a physics step would send. The tests compare the
 * outcomes for passenger, no-passenger and reverse-parking setups.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingTests : Scene
{
    /// <summary>
    /// The spot is a ParkingSpot-tagged child of the prefab. The bus spawns these, which is why a
    /// spot's parent is named Parking1(Clone).
    /// </summary>
    static GameObject SpotPrefab(string name)
    {
        var prefab = Host.Prefab(name);
        var spot = Make("Spot", "ParkingSpot", prefab);
        spot.AddComponent<BoxCollider>();
        spot.AddComponent<ParkingTrigger>();
        spot.AddComponent<bl_MiniMapItem>();
        return prefab;
    }

    /// <summary>A bus level: the parking UI (started first, as puh is read in other Starts), the hub, the passengers and their path, and the bus.</summary>
    static ParkingHandler Bus(bool pick, bool drop, bool pickAndDrop, bool reverse = false)
    {
        var ui = Make("ParkingUI").AddComponent<ParkingUIHandler>();
        ui.parkingfillerImage = Make("Filler", parent: Make("FillerPanel")).AddComponent<Image>();
        ui.notificationText = Make("Notification").AddComponent<Text>();
        ui.vehicleControls = Make("VehicleControls");
        var gsh = Gameplay();
        // parkingpos2 at x 50 is where the second spot is expected once the first is cleared.
        gsh.lbconfig[1] = new LevelConfig { pick = pick, drop = drop, pickAndDrop = pickAndDrop, parkingpos1 = Make("Pos1"), parkingpos2 = Make("Pos2") };
        gsh.lbconfig[1].parkingpos2.transform.position = new Vector3(50, 0, 0);
        gsh.playerbus = Make("Bus");
        gsh.playerbus.AddComponent<Rigidbody>();
        gsh.playerbus.AddComponent<Animator>();
        // Child order matters: DropCamera is child 0 and SeatedPassengers is child 1, and the
        // passenger test reads them by index.
        Make("DropCamera", parent: gsh.playerbus, active: false);
        Make("SeatedPassengers", parent: gsh.playerbus, active: false);
        Make("RccCamera", "RccCamera").AddComponent<RCC_Camera>();
        var path = Make("Path", parent: Make("Waypoints"));
        path.transform.parent.gameObject.AddComponent<SWS.WaypointManager>();
        path.AddComponent<SWS.PathManager>();
        // The passenger test expects a walker on this path to reach z 5 after one second.
        Make("Door", parent: path).transform.position = new Vector3(0, 0, 10);
        var passengers = Make("Passengers", "Passenger");
        for (int i = 0; i < 2; i++)
        {
            var walker = Make("Passenger", parent: passengers);
            walker.AddComponent<Animator>();
            walker.AddComponent<SWS.splineMove>().enabled = false;
        }
        Make("PassengerHandler").AddComponent<Passengerhandler>().Gsh = gsh;

        var bus = gsh.playerbus.AddComponent<ParkingHandler>();
        bus.IsSimple = !reverse;
        bus.IsReverse = reverse;
        // Passenger mode is on when any of the three config flags is set.
        bus.ispassenger = pick || drop || pickAndDrop;
        // Both sensors start inactive. The first frame is expected to activate them, and their
        // tags let the spot tell front from back.
        bus.Fronttrigger = Make("Front", "FrontTrigger", gsh.playerbus, false);
        bus.Fronttrigger.AddComponent<CheckingTrigger>();
        bus.BackTrigger = Make("Back", "BackTrigger", gsh.playerbus, false);
        bus.BackTrigger.AddComponent<CheckingTrigger>();
        bus.Parking1 = SpotPrefab("Parking1");
        bus.Parking2 = SpotPrefab("Parking2");
        Host.Frame();
        return bus;
    }

    /// <summary>
    /// Returns the first ParkingTrigger found, so once the first spot is destroyed it finds the
    /// next one.
    /// </summary>
    static Collider Spot() { return Object.FindObjectOfType<ParkingTrigger>().GetComponent<Collider>(); }

    /// <summary>Drives the bus into the spot and holds it there for some physics steps.</summary>
    static void Park(ParkingHandler bus, int steps = 113)
    {
        var spot = Spot();
        bus.SendMessage("OnTriggerEnter", spot);
        // The back sensor reaches the spot before the front one, the order that reverse parking
        // accepts. A collider is added the first time a sensor needs one.
        foreach (var trigger in new[] { bus.BackTrigger, bus.Fronttrigger })
        {
            spot.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>() ?? trigger.AddComponent<BoxCollider>());
            trigger.SendMessage("OnTriggerStay", spot);
        }
        // The default of 113 stays finishes parking. 112 leaves fillAmount above 1 with completion
        // still waiting for one more stay.
        for (int i = 0; i < steps; i++) bus.SendMessage("OnTriggerStay", spot);
    }

    [Fact]
    public void FullSpotOnPassengerStopFreezesTheBusAndOpensTheNextSpot()
    {
        var bus = Bus(false, false, true);
        var gsh = Gameplay_Script_Handler.gsh;
        var first = Spot();
        Assert.Equal("Parking1(Clone)", first.transform.parent.name);
        Assert.True(bus.Fronttrigger.activeSelf && bus.BackTrigger.activeSelf);

        // With pickAndDrop, a full spot hides the filler panel, makes the bus kinematic, hides the
        // throttle and opens the door. The spot is removed within 0.4 seconds and the next one
        // appears at parkingpos2.
        Park(bus, 112);
        Assert.True(bus.ParkingImage.enabled);
        Assert.True(bus.ParkingImage.fillAmount > 1);
        bus.SendMessage("OnTriggerStay", first);
        Assert.False(bus.ParkingImage.transform.parent.gameObject.activeSelf);
        Assert.True(gsh.playerbus.GetComponent<Rigidbody>().isKinematic);
        Assert.False(gsh.throttleBar.activeSelf);
        Assert.True(gsh.playerbus.GetComponent<Animator>().GetBool("IsOpenDoor"));
        Host.Run(0.4f);
        Assert.True(first == null);
        Assert.Equal(new Vector3(50, 0, 0), Spot().transform.position);
    }

    [Fact]
    public void FullSpotWithoutPassengersCompletesTheLevel()
    {
        Store();
        var bus = Bus(false, false, false);
        // Without any passenger flag, filling the spot completes the level directly.
        Park(bus);
        Assert.True(Gameplay_Script_Handler.gsh.levelCompleteDialog.activeSelf);
    }

    [Fact]
    public void LeavingTheSpotResetsTheFiller()
    {
        var bus = Bus(false, false, true);
        Park(bus, 50);
        Assert.True(bus.ParkingImage.fillAmount > 0.4f);
        // Leaving mid-fill drops fillAmount back to zero.
        bus.SendMessage("OnTriggerExit", Spot());
        Assert.Equal(0, bus.ParkingImage.fillAmount);
    }

    [Fact]
    public void ReverseParkingFillsOnlyWhenTheBackArrivedFirst()
    {
        var bus = Bus(false, false, true, reverse: true);
        // In reverse mode, with the back arriving first, the spot fills. TriggerForPlane then
        // hides the image and shows a notification for less than 1.4 seconds.
        Park(bus);
        bus.SendMessage("OnTriggerStay", Body("TriggerForPlane"));
        Assert.False(bus.ParkingImage.enabled);
        Assert.Equal("Now take camper trailor to the Forest", bus.Notification_text.text);
        Assert.True(bus.Notification_text.enabled);
        Host.Run(1.4f);
        Assert.False(bus.Notification_text.enabled);
    }

    [Fact]
    public void ReverseParkingFromTheFrontIsWrong()
    {
        var bus = Bus(false, false, true, reverse: true);
        var spot = Spot();
        // The front sensor arrives first here, so the back-then-front sequence from Park is
        // refused: the text reads Wrong Parking and nothing fills.
        spot.SendMessage("OnTriggerEnter", bus.Fronttrigger.AddComponent<BoxCollider>());
        Park(bus, 5);
        Assert.Equal("Wrong Parking", bus.Notification_text.text);
        Assert.Equal(0, bus.ParkingImage.fillAmount);
    }

    [Fact]
    public void BusAtThePlaneTriggerSetsTheNpcPlaneGoing()
    {
        var bus = Bus(false, false, true);
        var path = Make("NpcPath").AddComponent<SWS.PathManager>();
        Make("End", parent: path.gameObject).transform.position = new Vector3(0, 0, 100);
        var props = Make("Props").AddComponent<PropsHandler>();
        props.npcplane = Make("NpcPlane");
        var mover = props.npcplane.AddComponent<SWS.splineMove>();
        mover.pathContainer = path;
        mover.enabled = false;

        // TriggerForPlane enables the NPC plane's mover. One second later it is at z 5 on a path
        // that ends at 100.
        bus.SendMessage("OnTriggerEnter", Body("TriggerForPlane"));
        Host.Run(1);
        Assert.Equal(5, props.npcplane.transform.position.z, 0.01);
    }

    [Theory]
    [InlineData(true, false, false, true)]
    [InlineData(false, true, false, true)]
    [InlineData(false, false, true, false)]
    public void PassengersLeaveThenTheLevelEndsOrTheBusGoesOn(bool pick, bool drop, bool pickAndDrop, bool completes)
    {
        Store();
        var bus = Bus(pick, drop, pickAndDrop);
        var gsh = Gameplay_Script_Handler.gsh;
        var camera = gsh.playerbus.transform.GetChild(0).gameObject;
        var walker = GameObject.FindGameObjectWithTag("Passenger").transform.GetChild(0);
        // Parking turns on the drop camera, hides the vehicle controls and sets the walkers
        // walking toward the door at z 10.
        Park(bus);
        Assert.True(camera.activeSelf);
        Assert.False(ParkingUIHandler.puh.vehicleControls.activeSelf);
        Assert.True(walker.GetComponent<Animator>().GetBool("isWalking"));
        Host.Run(1);
        Assert.Equal(5, walker.position.z, 0.01);

        // By about six seconds in total the door has closed and the seated passengers show. Half a
        // second later the walker is gone and the drop camera is off.
        Host.Run(5.1f);
        Assert.False(gsh.playerbus.GetComponent<Animator>().GetBool("IsOpenDoor"));
        Assert.True(gsh.playerbus.transform.GetChild(1).gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.True(walker == null);
        Assert.False(camera.activeSelf);
        // Pick-only and drop-only end the level. pickAndDrop instead hands control back, with the
        // controls visible and the bus no longer kinematic.
        Assert.Equal(completes, gsh.levelCompleteDialog.activeSelf);
        Assert.Equal(!completes, ParkingUIHandler.puh.vehicleControls.activeSelf);
        Assert.Equal(completes, gsh.playerbus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void SpotRecordsWhichTriggerArrivedFirstAndDropsItsMarker()
    {
        var spot = Make("Spot", "ParkingSpot");
        spot.AddComponent<bl_MiniMapItem>();
        var trigger = spot.AddComponent<ParkingTrigger>();
        // The spot keeps the first arrival: BackTrigger stays true and the later front arrival is
        // not recorded. Disabling the spot removes its minimap item by the next frame.
        spot.SendMessage("OnTriggerEnter", Body("BackTrigger"));
        spot.SendMessage("OnTriggerEnter", Body("FrontTrigger"));
        Assert.True(trigger.BackTrigger);
        Assert.False(trigger.FrontTrigger);
        spot.SetActive(false);
        Host.Frame();
        Assert.Null(spot.GetComponent<bl_MiniMapItem>());
    }

    [Fact]
    public void SensorIsOnWhileInsideASpot()
    {
        var sensor = Make("Front").AddComponent<CheckingTrigger>();
        // isTrigger is true while inside a ParkingSpot body and false after leaving it.
        sensor.SendMessage("OnTriggerStay", Body("ParkingSpot"));
        Assert.True(sensor.isTrigger);
        sensor.SendMessage("OnTriggerExit", Body("ParkingSpot"));
        Assert.False(sensor.isTrigger);
    }

    [Fact]
    public void PassengerBoardsAtTheEnterPoint()
    {
        var passenger = Make("Passenger").AddComponent<EnterInBus>();
        // A passenger touching EnterPoint is removed about a second later: still present at 1,
        // gone by 1.2.
        passenger.SendMessage("OnTriggerEnter", Body("EnterPoint"));
        Host.Run(1);
        Assert.True(passenger);
        Host.Run(0.2f);
        Assert.False(passenger);
    }

    [Fact]
    public void HudShowsControlsAndOneHitDirection()
    {
        var ui = Make("ParkingUI").AddComponent<ParkingUIHandler>();
        ui.vehicleControls = Make("Controls");
        ui.leftup = Make("LeftUp").AddComponent<Image>();
        ui.rightUp = Make("RightUp").AddComponent<Image>();
        ui.leftBottom = Make("LeftBottom").AddComponent<Image>();
        ui.rightbottom = Make("RightBottom").AddComponent<Image>();
        // SetHitDirection shows only the corner image for its index, 2 for right bottom and 1 for
        // left up, and hides the others.
        ui.Vehicle_Controls(false);
        Assert.False(ui.vehicleControls.activeSelf);
        ui.SetHitDirection(2);
        Assert.True(ui.rightbottom.gameObject.activeSelf);
        Assert.False(ui.leftup.gameObject.activeSelf || ui.rightUp.gameObject.activeSelf || ui.leftBottom.gameObject.activeSelf);
        ui.SetHitDirection(1);
        Assert.True(ui.leftup.gameObject.activeSelf);
        Assert.False(ui.rightbottom.gameObject.activeSelf);
    }
}
