using UnityEngine;
using System.Collections;

/// <summary>
/// Shows its children one after another, each for half a second, repeating forever.
/// </summary>
public class ActiveDeactiveFbx : MonoBehaviour {

	public GameObject[] childarray;

	void Start () 
	{
		childarray = new GameObject[gameObject.transform.childCount];
		for(int count = 0; count < gameObject.transform.childCount; count++)
		{
			childarray[count] = gameObject.transform.GetChild(count).gameObject;
		}
		StartCoroutine (DelayInProcess());
	}
		


	/// <summary>
	/// On reaching the last child it hides it and restarts at child 0, so the loop never ends.
	/// </summary>
	IEnumerator DelayInProcess()    // Loop the child objects with       respective time of delay
	{
		for(int i = 1 ; i <= gameObject.transform.childCount ; i++)   // Write the loop for child objects
		{
			yield return new WaitForSeconds(0.5f);
			if (i == (gameObject.transform.childCount))
			{
			 gameObject.transform.GetChild (i-1).gameObject.SetActive (false);
				i = 0;
				yield return 0;
			}
				gameObject.transform.GetChild (i).gameObject.SetActive (true);
				if (i > 0) gameObject.transform.GetChild (i-1).gameObject.SetActive (false);
		}
	}
}
