/*
 * Gives other scripts the parking and plane HUD references through the static puh, and toggles the
 * vehicle controls and the four hit-direction images.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingUIHandler : MonoBehaviour {


    public Text objectiveText, notificationText;
    public Image parkingfillerImage;

    public GameObject vehicleControls;

    public static ParkingUIHandler puh;


   [Header("++++PLane UI +++")]
    public Image leftup;


   [Header("++++PLane UI +++")]
    public Image rightUp;


   [Header("++++PLane UI +++")]


    public Image leftBottom;


   [Header("++++PLane UI +++")]
    public Image rightbottom;


    // Use this for initialization
    void Start () {

        // Only the first instance to start is stored; scripts that read puh in their own Start
        // depend on this having run first.
        if (!puh)
        {
            puh = this;
        }
	}

    public void Vehicle_Controls(bool flag)
    {
        if (this.gameObject)
        {
            vehicleControls.SetActive(flag);
        }
    }
    /// <summary>
    /// Shows exactly one image: 0 shows rightUp, 1 leftup, 2 rightbottom and 3 leftBottom. Any
    /// other number leaves all four as they were.
    /// </summary>
    public void SetHitDirection(int imagenumber)
    {
        if (imagenumber == 0)
        {
            leftup.gameObject.SetActive(false);
            rightUp.gameObject.SetActive(true);
            leftBottom.gameObject.SetActive(false);
            rightbottom.gameObject.SetActive(false);
        }
        else if (imagenumber == 1)
        {
            leftup.gameObject.SetActive(true);
            rightUp.gameObject.SetActive(false);
            leftBottom.gameObject.SetActive(false);
            rightbottom.gameObject.SetActive(false);
        }
        else if (imagenumber == 2)
        {
            leftup.gameObject.SetActive(false);
            rightUp.gameObject.SetActive(false);
            leftBottom.gameObject.SetActive(false);
            rightbottom.gameObject.SetActive(true);
        }
        else if (imagenumber == 3)
        {
            leftup.gameObject.SetActive(false);
            rightUp.gameObject.SetActive(false);
            leftBottom.gameObject.SetActive(true);
            rightbottom.gameObject.SetActive(false);
        }
    }
}
