/*
 * Disables this script and forces the mesh renderer off when the object goes out of view, and
 * undoes both when it becomes visible.
 */
using UnityEngine;

public class ObjectvisibleInvisible : MonoBehaviour {

   

    void OnBecameInvisible()
    {
        enabled = false;
        print("calllllll");
        gameObject.GetComponent<MeshRenderer>().forceRenderingOff = true;
    }
    void OnBecameVisible()
    {
        enabled = true;
        print("calllllll222");
        gameObject.GetComponent<MeshRenderer>().forceRenderingOff = false;
    }
    

}
