/*
 * Fills one slide with its background sprite and a coin panel for its reward.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts.Popup
{
    public class SlideItem : MonoBehaviour
    {
        public Image imageBackground, imageCoin;
        public GameObject panelCoin;
        public Text textCoin;

        public void SetItem(string bundleId, Sprite spriteBg, Sprite spriteCoin, int reward)
        {
            imageBackground.sprite = spriteBg;
            // The panel shows only when the reward is positive and AdHelper reports no reward
            // received yet for this bundle id; otherwise it is hidden.
            if (reward > 0 && !AdHelper.IsReceivedReward(bundleId))
            {
                panelCoin.SetActive(true);
                textCoin.text = AdHelper.CreateMoneyText(reward);
                imageCoin.sprite = spriteCoin;
            }
            else
            {
                panelCoin.SetActive(false);
            }
        }
    }
}
