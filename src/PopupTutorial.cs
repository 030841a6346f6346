/*
 * Closing the popup clears the tutorial pause, turns firing back on, hides the hand if one is set
 * and deactivates the popup. At step 6 it also enables support, rockets and effGood[5].
 */
using UnityEngine;

public class PopupTutorial : MonoBehaviour
{
    public GameObject hand;
    public void ClickOK()
    {
        Constants.isTutorialPause = false;
        MyPlaneController.instance.isFire = true;
        if(hand != null)
        {
            hand.SetActive(false);
        }
        if(TutorialManager.instance.step == 6)
        {
            TutorialManager.instance.support.SetActive(true);
            MyPlaneController.instance.fireRocket = true;
            TutorialManager.instance.effGood[5].SetActive(true);           
        }       
        gameObject.SetActive(false);
    }

}
