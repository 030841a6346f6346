/*
 * Offers a close handler that hides the panel by deactivating its GameObject.
 */
using UnityEngine;

public class PanelBuyVip : MonoBehaviour {
    public void ClickClose()
    {
        this.gameObject.SetActive(false);
    }

}
