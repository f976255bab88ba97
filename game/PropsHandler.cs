/*
 * Starts the NPC plane's spline movement on request, and shows the dummy planes only while the
 * player is inside this trigger.
 */
using UnityEngine;

public class PropsHandler : MonoBehaviour {

    public GameObject npcplane;
    public static PropsHandler propshandler;

    public GameObject DummyPlanes;

    /// <summary>
    /// Sets the shared reference when the first instance is constructed, which happens before
    /// Awake; later instances leave it unchanged.
    /// </summary>
    PropsHandler()
    {
        if (!propshandler)
        {
            propshandler = this;
        }
    }

    public void moveplane()
    {
        npcplane.GetComponent<SWS.splineMove>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DummyPlanes.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DummyPlanes.SetActive(false);
        }
    }
}
