/*
 * Fills one slot of the panel from a MoreGameData. It loads the slot's images through the
 * controller's ImageLoader, picks the button caption from the reward and install state, and sends
 * clicks back to MoreGameController.ClickAd by ad id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts.MoreGame
{
    public class MoreGameItem : MonoBehaviour
    {
        public Button btPlay;
        public Text textButton;
        public Image imageBackground;
        public Image imageIcon;
        public Image imageCoin;
        public Text txtName;
        private string adGetId;
        private string bundleId;
        private int reward;
        private MoreGameController moreGameManager;
        private Sprite spriteCoin;

        /// <summary>
        /// Images are cached under ad.Name plus a type suffix. The background is requested only
        /// when its URL is non-empty, and the icon is always requested.
        /// </summary>
        public void SetItem(MoreGameData ad, Sprite spriteCoin, MoreGameController g2AdsManager)
        {
            this.adGetId = ad.GetId;
            this.moreGameManager = g2AdsManager;
            this.spriteCoin = spriteCoin;
            this.reward = ad.Reward;
            this.bundleId = ad.BundleId;
            
            if (!string.IsNullOrEmpty(ad.BackgroundUrl))
            {
                g2AdsManager.imageLoader.GetImage(ad.Name, ad.BackgroundUrl, AdEnums.ImageType.MORE_GAME_BACKGROUND,
                    imageBackground);
            }
            g2AdsManager.imageLoader.GetImage(ad.Name, ad.IconUrl, AdEnums.ImageType.MORE_GAME_ICON, imageIcon);
            txtName.text = ad.Name;
        }

        /// <summary>
        /// Called from ShowAd each time the panel opens, so the caption reflects the current reward
        /// and install state. With a reward it shows the coin and the amount aligned right;
        /// otherwise it shows OPEN or INSTALL, centered.
        /// </summary>
        public void SetButton()
        {
            if (reward > 0 && !AdHelper.IsReceivedReward(bundleId))
            {
                imageCoin.gameObject.SetActive(true);
                imageCoin.sprite = spriteCoin;
                textButton.text = AdHelper.CreateMoneyText(reward);
                textButton.alignment = TextAnchor.MiddleRight;
            }
            else
            {
                imageCoin.gameObject.SetActive(false);
                textButton.alignment = TextAnchor.MiddleCenter;
                if (AdHelper.CheckInstall(bundleId))
                {
                    textButton.text = "OPEN";
                }
                else
                {
                    textButton.text = "INSTALL";
                }
            }
        }

        public void OpenGame()
        {
            moreGameManager.ClickAd(adGetId);
        }
    }
}
