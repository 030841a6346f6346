using UnityEngine;

namespace com.miralio.sdkminigame
{
    // The server ads panel; SDKManager reports it shown while it is active and closes it.
    public class AdsManager : MonoBehaviour
    {
        public GameObject panel;

        public void CloseAds()
        {
            panel.SetActive(false);
        }
    }
}
