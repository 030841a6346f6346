/*
 * Holds three UI Text references for a panel; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyGold : MonoBehaviour {
    public Text txtTitle;
    public Text txtContent;
    public Text txtMoney;

    void OnEnable()
    {
        
    }
}
