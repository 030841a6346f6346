/*
 * Fills one popup item with a background sprite and, when the reward is positive, a coin panel
 * showing the formatted reward. It also keeps the controller it is given, so that its two button
 * handlers can pass the click on to that controller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts.Popup
{
    public class NotFullPopupItem : MonoBehaviour
    {
        public Image imageBackground, imageCoin;
        public GameObject panelCoin;
        public Text textCoin;
        /// <summary>
        /// This stays null until SetItem runs, so OpenGame and Close need SetItem to have been
        /// called first.
        /// </summary>
        private NotFullPopupController popupController;

        public void SetItem(Sprite spriteBg, Sprite spriteCoin, int reward, NotFullPopupController popupController)
        {
            imageBackground.sprite = spriteBg;
            // A reward of zero or less hides the whole coin panel and leaves the old text and coin
            // sprite in place.
            if (reward > 0)
            {
                panelCoin.SetActive(true);
                textCoin.text = AdHelper.CreateMoneyText(reward);
                imageCoin.sprite = spriteCoin;
            }
            else
            {
                panelCoin.SetActive(false);
            }

            this.popupController = popupController;
        }

        public void OpenGame()
        {
            popupController.ClickAds();
        }

        public void Close()
        {
            popupController.CloseAds();
        }
    }
}
