/*
 * Shows one ad card per placement id in a single partial popup. SetData keeps the first card of a
 * reply together with its group id. ShowAd fills the item, starts its image load, raises the
 * opening event and logs the show. ClickAds logs the click, pays the reward once per bundle and
 * opens the game, while CloseAds only logs the close. Both end in Hide, which clears showingData
 * and raises the closed event.
 */
using System.Collections.Generic;
using Assets.Ads.Scripts.Popup;
using UnityEngine;

namespace ALLATRO.Sdk.Ads.Scripts.Popup
{
    // Partial popup: the first card of the placement's PopupResponse in one NotFullPopupItem.
    public class NotFullPopupController : MonoBehaviour
    {
        public string apiKey = string.Empty;
        public GameObject panelAd;
        public NotFullPopupItem popupItem;
        private Dictionary<int, NotFullPopupData> dictData = new Dictionary<int, NotFullPopupData>();
        private string hostAddress = string.Empty;
        private NotFullPopupData showingData;

        // Called by AdManager when a placement's reply names this popup.
        public void SetData(int id, PopupResponse data, string host)
        {
            hostAddress = host;
            // A reply with no cards stores nothing, so an earlier entry for the same id stays,
            // although the host still changes.
            if (data.ListAdData != null && data.ListAdData.Count > 0)
            {
                dictData[id] = new NotFullPopupData(id, data.GroupId, data.ListAdData[0]);
            }
        }

        public void ShowAd(int id)
        {
            AdManager manager = AdManager.Instance;
            // An id with no stored card throws KeyNotFoundException.
            showingData = dictData[id];
            PopupData ad = showingData.AdData;
            popupItem.SetItem(null, manager.coinSprite, ad.Reward, this);
            manager.imageLoader.GetImage(ad.Name, ad.ImgUrl, AdEnums.ImageType.POPUP, popupItem.imageBackground);
            panelAd.SetActive(true);
            manager.onAdInterstitialOpening?.Invoke();
            AdHelper.SendLogShowAd(apiKey, hostAddress, null, showingData.GroupId);
        }

        public bool IsAdShowing()
        {
            return showingData != null;
        }

        // The first click on a bundle pays its reward, as MoreGameController does.
        public void ClickAds()
        {
            AdManager manager = AdManager.Instance;
            PopupData ad = showingData.AdData;
            // Take a reward of 50 on a new bundle: the click is logged as 1, the bundle is
            // recorded and 50 is paid. A later click on the same bundle logs 0 and pays nothing.
            bool isReward = ad.Reward > 0 && !AdHelper.IsReceivedReward(ad.BundleId);
            AdHelper.SendLogClickAd(apiKey, hostAddress, ad.GetId, isReward ? 1 : 0);
            manager.onAdInterstitialLeavingApplication?.Invoke();
            if (isReward)
            {
                AdHelper.AddNewBundleReceivedReward(ad.BundleId);
                manager.onAdInterstitialReward?.Invoke(ad.Reward);
            }
            AdHelper.OpenGame(ad.BundleId, ad.StoreUrl);
            // This path sends no close log; Hide still raises the closed event.
            Hide();
        }

        public void CloseAds()
        {
            AdHelper.SendLogCloseAd(apiKey, hostAddress, showingData.GroupId);
            Hide();
        }

        private void Hide()
        {
            panelAd.SetActive(false);
            showingData = null;
            AdManager.Instance.onAdInterstitialClosed?.Invoke();
        }
    }
}
