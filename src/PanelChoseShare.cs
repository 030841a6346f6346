/*
 * Each time the panel is enabled, it sets the Facebook and Twitter labels and crystal icons from
 * the stored share values. A value of 0 shows the reward text and icon, and any other value shows
 * the plain share text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChoseShare : MonoBehaviour
{
    public GameObject iconFbCrystal;
    public GameObject iconTwitterCrystal;
    public Text txtFb;
    public Text txtTwitter;
    void OnEnable()
    {
        if (Constants.GetShareFb() == 0)
        {
            txtFb.text = "FACEBOOK RECEIVE 2";
            iconFbCrystal.SetActive(true);
        }
        else
        {
            txtFb.text = "SHARE ON FACEBOOK";
            iconFbCrystal.SetActive(false);
        }
       
        // Twitter is checked separately from Facebook.
        if (Constants.GetShareTwitter() == 0)
        {
            txtTwitter.text = "TWITTER RECEIVE 2";
            iconTwitterCrystal.SetActive(true);

        }
        else
        {
            txtTwitter.text = "SHARE ON TWITTER";
            iconTwitterCrystal.SetActive(false);
        }
    }


}
