/*
 * Show opens the FAQ view through the SDK manager's shared instance.
 */
using UnityEngine;

public class ShowWebview : MonoBehaviour
{
    public void Show()
    {
        com.miralio.sdkminigame.SDKManager.instance.ViewFAQ();
    }
}
