/*
 * Enables the Boat component while an object tagged Player is inside this trigger, and disables it
 * when that object leaves.
 */
using UnityEngine;

public class PlaneTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            gameObject.GetComponent<Boat>().enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameObject.GetComponent<Boat>().enabled = false;
        }
    }
}
