/*
 * Sets isTrigger while this collider overlaps an object tagged ParkingSpot and clears it on exit;
 * this class never sets the front and back flags.
 */
using UnityEngine;

public class CheckingTrigger : MonoBehaviour {

    public bool isTrigger;
    public bool IsFrontTriggering;
    public bool IsBackTriggering;

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "ParkingSpot")
        {
            isTrigger = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "ParkingSpot")
        {
            isTrigger = false;
        }
    }


}
