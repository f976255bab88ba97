/*
 * Sits on a parking spot and records whether the vehicle's front or back trigger entered first.
 * ParkingHandler reads these flags to judge reverse parking.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {

    public bool BackTrigger;
    public bool FrontTrigger;
    /// <summary>
    /// Latches on the first entry, so only one of the two flags is set per entry. Only the front
    /// trigger leaving clears it.
    /// </summary>
    public bool once;
    public Gameplay_Script_Handler Gsh;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "FrontTrigger")
        {
            if(!once)
            {
                once = true;
                FrontTrigger = true;
                            }
          
        }
        else if (other.gameObject.tag == "BackTrigger")
        {
            if (!once)
            {
                once = true;
                BackTrigger = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FrontTrigger")
        {
            once = false;
        }
    }

    /// <summary>
    /// Removes this spot's minimap marker whenever the object is disabled or destroyed.
    /// </summary>
    private void OnDisable()
    {
        GetComponent<bl_MiniMapItem>().DestroyItem(true);
    }
}
