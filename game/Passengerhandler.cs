/*
 * Runs the passenger stop that ParkingHandler's walkpassenger event signals. It opens the bus
 * door, hides the driving controls, turns on a passenger camera and sends every passenger along a
 * spline path. After six seconds the door closes, the passengers are destroyed, and the level's
 * pick and drop flags decide whether the level ends or driving resumes. Start gives each passenger
 * child the first path under the waypoint manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Passengerhandler : MonoBehaviour {

   public GameObject Camera, Passengers;
    public Gameplay_Script_Handler Gsh;

    public GameObject PassengerWaypoints;
    ParkingUIHandler puh;


    void OnEnable()
    {
        // A multicast event calls handlers in subscription order, so walking starts before the
        // door opens and controls are hidden.
        ParkingHandler.walkpassenger += MakePassengersWalk;
        ParkingHandler.walkpassenger += OpenDoors;
        ParkingHandler.walkpassenger += Disablevehicle;
        
    }
    // Use this for initialization
    void Start () {


        // Child 0 of the player bus is used as the passenger camera.
        Camera = Gameplay_Script_Handler.gsh.playerbus.transform.GetChild(0).gameObject;
        PassengerWaypoints = FindObjectOfType<SWS.WaypointManager>().gameObject;
        // Finds the passenger group by tag; each of its children is one walker.
        Passengers= GameObject.FindGameObjectWithTag("Passenger");

        for (int i = 0; i < Passengers.transform.childCount; i++)
        {
            // Every passenger follows the first path under the waypoint manager.
            Passengers.transform.GetChild(i).GetComponent<SWS.splineMove>().pathContainer = PassengerWaypoints.transform.GetChild(0).GetComponent<SWS.PathManager>();
        }
    }
	

    public void MakePassengersWalk()
    {
        Camera.SetActive(true);
        for (int i = 0; i < Passengers.transform.childCount; i++)
        {
            Passengers.transform.GetChild(i).GetComponent<Animator>().SetBool("isWalking",true);

            Passengers.transform.GetChild(i).GetComponent<SWS.splineMove>().enabled = true;
        }

        StartCoroutine(Turnoff_Passengers());
    }

    /// <summary>
    /// Timing: 6 s of walking, then passengers are destroyed after a further 0.1 s, and the camera
    /// turns off 0.4 s later.
    /// </summary>
    IEnumerator Turnoff_Passengers()
    {

        yield return new WaitForSeconds(6f);
        CloseDoor();
        for (int i = 0; i < Passengers.transform.childCount; i++)
        {
            Destroy(Passengers.transform.GetChild(i).gameObject,0.1f);
        }

        yield return new WaitForSeconds(0.4f);
        Camera.SetActive(false);

        // Acts only on exact flag combinations: pick alone or drop alone completes the level, and
        // pickAndDrop alone restores driving. Any other combination does nothing here.
        if (Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pick && !Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pickAndDrop && !Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].drop)
        {

            Gsh.level_complete_dailoug();


        }
        else if (!Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pick && !Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pickAndDrop && Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].drop)
        {

            Gsh.level_complete_dailoug();
        
        }
        else if (!Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pick && Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].pickAndDrop && !Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].drop)
        {
            EnablePasengerInVehicle();
            
        }
        
        
    }

    /// <summary>
    /// Reverses ParkingHandler's freeze by turning physics back on and showing the gameplay buttons
    /// and vehicle controls.
    /// </summary>
    public void EnablePasengerInVehicle()
    {

        Gameplay_Script_Handler.gsh.playerbus.GetComponent<Rigidbody>().isKinematic = false;
        Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
        puh = FindObjectOfType<ParkingUIHandler>();
        puh.Vehicle_Controls(true);

    }

    public void OpenDoors()
    {
        // Sets the door flag only when it is not already open.
        if (!Gameplay_Script_Handler.gsh.playerbus.GetComponent<Animator>().GetBool("IsOpenDoor"))
        {
            Gameplay_Script_Handler.gsh.playerbus.GetComponent<Animator>().SetBool("IsOpenDoor", true);
        }
       
    }
    public void CloseDoor()
    {
        Gameplay_Script_Handler.gsh.playerbus.GetComponent<Animator>().SetBool("IsOpenDoor", false);

        // Child 1 of the bus is switched on as the door closes.
        Gameplay_Script_Handler.gsh.playerbus.transform.GetChild(1).gameObject.SetActive(true);
    }

    void Disablevehicle()
    {
        puh = FindObjectOfType<ParkingUIHandler>();
        puh.Vehicle_Controls(false);
    }

    private void OnDisable()
    {
        ParkingHandler.walkpassenger -= MakePassengersWalk;
        ParkingHandler.walkpassenger -= OpenDoors;
        ParkingHandler.walkpassenger -= Disablevehicle;
    }
}
