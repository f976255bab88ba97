/*
 * Drives the parking objective for the player's vehicle. It spawns parking spots from the current
 * level's config and fills a progress image while the vehicle sits in a spot, then either
 * completes the level or hands off to passenger handling. Start pulls UI references from
 * ParkingUIHandler.puh, so that handler's Start must have run first. The static walkpassenger
 * event links this class to Passengerhandler: it is raised once a passenger stop fills, and this
 * class also listens to it to spawn the next spot. The front and back trigger objects report
 * contact through CheckingTrigger.isTrigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ParkingHandler : MonoBehaviour {

    public bool IsSimple;
    public bool IsReverse;
    public bool IsParallel;
    public GameObject Fronttrigger;
    public GameObject BackTrigger;
    public Image ParkingImage;
    public Text Notification_text;
    bool Once;
    public Gameplay_Script_Handler Gsh;
    public GameObject Gp_Control;
    public GameObject Parking1, Parking2;
    public GameObject Vehicle1, Vehicle2;
    public RCC_Camera rccamera;

    /// <summary>
    /// Static event, so handlers stay attached across instances until each subscriber's OnDisable
    /// removes them.
    /// </summary>
    public delegate void Passengerwalker();
    public static event Passengerwalker walkpassenger;

    public bool ispassenger;
    public GameObject Passengers;

    /// <summary>
    /// Picks which spot ParkingEnabler spawns: 1 uses parkingpos1, 2 uses parkingpos2, and any
    /// other value spawns nothing.
    /// </summary>
    int parkin_no;
    #region Start
    void OnEnable()
    {
        // Subscribes its own spawner, so raising walkpassenger also places the next parking spot.
        walkpassenger += ParkingEnabler;
    }
    void Start()
    {
    {
            ParkingImage = ParkingUIHandler.puh.parkingfillerImage;
            Notification_text = ParkingUIHandler.puh.notificationText;
            Gp_Control = ParkingUIHandler.puh.vehicleControls;


            rccamera = GameObject.FindGameObjectWithTag("RccCamera").GetComponent<RCC_Camera>();

            Gsh = FindObjectOfType<Gameplay_Script_Handler>();
            Passengers = FindObjectOfType<Passengerhandler>().gameObject;
            // Begins at spot 1 and spawns it straight away.
            parkin_no = 1;
            ParkingEnabler();
            // Both the simple and the reverse mode switch on both triggers.
            if (IsSimple)
            {
                Fronttrigger.SetActive(true);
                BackTrigger.SetActive(true);
            }
            else if (IsReverse)
            {
                BackTrigger.SetActive(true);
                Fronttrigger.SetActive(true);

            }


        }
    }
    #endregion
    #region Collision
    /// <summary>
    /// Entering a spot shows the filler from empty; entering the plane trigger starts the NPC plane
    /// on its path.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ParkingSpot")
        {
            ParkingImage.enabled = true;
            ParkingImage.fillAmount = 0f;
        }

        else if (other.gameObject.tag == "TriggerForPlane")
        {

            PropsHandler.propshandler.moveplane();
        }

    }
    void OnTriggerStay(Collider other)
    {


        //For Simple Parking
        if (other.gameObject.tag == "ParkingSpot")
        {



            if (IsSimple)
            {

                // Fills only while both the front and the back trigger touch the spot. It adds
                // 0.009 per physics step, so 112 steps reach 1, about 2.2 s at a 0.02 s fixed
                // step.
                if (Fronttrigger.GetComponent<CheckingTrigger>().isTrigger && BackTrigger.GetComponent<CheckingTrigger>().isTrigger)
                {

                    if (ParkingImage.fillAmount < 1f)
                    {
                        ParkingImage.fillAmount = ParkingImage.fillAmount + 0.009f;
                    }
                    else if (ParkingImage.fillAmount >= 1f)
                    {
                        ParkingImage.transform.parent.gameObject.SetActive(false);
                        ParkingImage.enabled = false;

                        // Passenger stop: the flag is cleared so this branch runs once. parkin_no
                        // becomes 2 before the event fires, so ParkingEnabler spawns the second
                        // spot, and the vehicle is frozen with its buttons hidden while passengers
                        // walk.
                        if (ispassenger)
                        {
                            ispassenger = false;
                            parkin_no++;

                            // Destroys the root of the first ParkingTrigger found after 0.3 s,
                            // which removes the reached spot.
                            Destroy(FindObjectOfType<ParkingTrigger>().transform.parent.gameObject, 0.3f);
                            Gsh.playerbus.GetComponent<Rigidbody>().isKinematic = true;
                            Gsh.hide_all_game_play_buttons();

                            if (walkpassenger != null)
                                walkpassenger();

                            // Resets the fill so the next spot starts from empty.
                            ParkingImage.fillAmount = 0;



                        }

                        else
                        {
                            // With no passenger pending, a full fill completes the level.
                            Gsh.level_complete_dailoug();
                        }
                    }
                }
            }
        else if (IsReverse)
        {
            // Reverse parking needs the back trigger in contact with a spot whose ParkingTrigger
            // recorded the back entering first. A spot entered front first shows "Wrong Parking"
            // instead.
            if (BackTrigger.GetComponent<CheckingTrigger>().isTrigger)
            {
                if (other.gameObject.GetComponent<ParkingTrigger>().BackTrigger)
                {
                    if (Fronttrigger.GetComponent<CheckingTrigger>().isTrigger)
                    {
                        if (ParkingImage.fillAmount < 1f)
                        {
                            ParkingImage.fillAmount = ParkingImage.fillAmount + 0.009f;
                        }
                        else if (ParkingImage.fillAmount >= 1f)
                        {
                            ParkingImage.transform.parent.gameObject.SetActive(false);
                            ParkingImage.enabled = false;
                            Notification_text.text = "Now take camper trailor to the Forest";
                            StartCoroutine(Delay_ToDisAbleText());
                        }
                    }
                }
                else if (other.gameObject.GetComponent<ParkingTrigger>().FrontTrigger)
                {
                    Notification_text.text = "Wrong Parking";
                    StartCoroutine(Delay_ToDisAbleText());
                }
            }
        }
        }
    }
    /// <summary>
    /// Leaving a spot discards any partial fill.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "ParkingSpot")
        {
            ParkingImage.fillAmount = 0;
        }
    }
    #endregion

    #region Mangageparkinglot  
    /// <summary>
    /// Spawns the spot prefab at the position and rotation from the selected level's config entry.
    /// </summary>
    public void ParkingEnabler()
    {
        if (parkin_no == 1)
        {
            var parkingPos = Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].parkingpos1.transform;
            Instantiate(Parking1, parkingPos.position, parkingPos.rotation);
        }

        else if (parkin_no == 2)
        {
            var parkingPos = Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].parkingpos2.transform;
            Instantiate(Parking2, parkingPos.position, parkingPos.rotation);
        }


    }






    #endregion
    #region Additional
    /// <summary>
    /// Shows the notification text for 1.3 s, then hides it.
    /// </summary>
    IEnumerator Delay_ToDisAbleText()
    {
        Notification_text.enabled = true;
        yield return new WaitForSeconds(1.3f);
        Notification_text.enabled = false;

        StopCoroutine(Delay_ToDisAbleText());
    }
    #endregion

    /// <summary>
    /// Removes the same handler that OnEnable added.
    /// </summary>
    void OnDisable()
    {
        walkpassenger -= ParkingEnabler;
    }

}
