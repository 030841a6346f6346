using UnityEngine;

namespace com.miralio.sdkminigame
{
    /// <summary>
    /// The server ads panel; SDKManager reports it shown while it is active and closes it.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        public GameObject panel;

        public void CloseAds()
        {
            panel.SetActive(false);
        }
    }
}
