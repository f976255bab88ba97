/*
 * Destroys this object 1.1 seconds after it enters a trigger tagged EnterPoint.
 */
using UnityEngine;

public class EnterInBus : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnterPoint")
        {
            Destroy(gameObject, 1.1f);
        }
    }
}
