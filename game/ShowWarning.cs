/*
 * When the player enters the trigger, it puts warningMsg into warningText's first child and shows
 * the warning for three seconds. It then hides the warning and, if EnableOtherPath is set and
 * nextRing exists, activates nextRing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowWarning : MonoBehaviour
{
    public GameObject warningText;
    public string warningMsg;
    public bool EnableOtherPath;
    public GameObject nextRing;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Child 0 of warningText must carry a UI Text component.
            warningText.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = warningMsg;
            warningText.SetActive(true);
            StartCoroutine(disable());
        }
    }

    IEnumerator disable()
    {
        yield return new WaitForSeconds(3f);
        warningText.SetActive(false);
        if(EnableOtherPath && nextRing != null)
        {
            nextRing.SetActive(true);
        }
        StopCoroutine(disable());
    }

}
