/*
 * Sets the share panel's Facebook and Twitter labels and crystal icons each time it is enabled,
 * depending on which scene listener exists. In the menu, each button offers a reward with a
 * crystal icon until its stored share value becomes nonzero. In gameplay, the icons are hidden and
 * the labels offer x2 unless Constants.isX2Reward is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShareImage : MonoBehaviour
{
    public static PanelShareImage instance;
    public GameObject iconFbCrystal;
    public GameObject iconTwitterCrystal;

    public Text txtFb;
    public Text txtTwitter;

    private void Awake()
    {
        // The last panel to run Awake becomes the shared instance.
        instance = this;
    }

    private void OnEnable()
    {
        AdmobController.instance.HideBanner();

        // The menu check comes first; with neither listener present, labels and icons keep their
        // earlier state.
        if (MenuEventListener.instance != null)
        {
            if (Constants.GetShareFbImage() == 0)
            {
                txtFb.text = "FACEBOOK RECEIVE 2";
                iconFbCrystal.SetActive(true);
            }
            else
            {
                txtFb.text = "SHARE ON FACEBOOK";
                iconFbCrystal.SetActive(false);
            }

            if (Constants.GetShareTwitterImage() == 0)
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
        else if (GamePlayEventListener.instance != null)
        {
            iconFbCrystal.SetActive(false);
            iconTwitterCrystal.SetActive(false);
            if (Constants.isX2Reward)
            {
                txtFb.text = "SHARE ON FACEBOOK";
                txtTwitter.text = "SHARE ON TWITTER";
            }
            else
            {
                txtFb.text = "FACEBOOK RECEIVE x2";
                txtTwitter.text = "TWITTER RECEIVE x2";
            }
        }
    }

    /// <summary>
    /// Repeats the gameplay label choice without touching the icons, so labels can follow
    /// isX2Reward while the panel stays open.
    /// </summary>
    public void UpdateText()
    {
        if (Constants.isX2Reward)
        {
            txtFb.text = "SHARE ON FACEBOOK";
            txtTwitter.text = "SHARE ON TWITTER";
        }
        else
        {
            txtFb.text = "FACEBOOK RECEIVE x2";
            txtTwitter.text = "TWITTER RECEIVE x2";
        }
    }
}
