/*
 * Shows a full-screen popup per placement id. SetData keeps each id's PopupResponse and the host.
 * ShowAd fills one SlideItem per card, asks AdManager's imageLoader for each image, raises the
 * opening event and logs the show. CloseAds hides the panel, logs the close, clears showingData
 * and raises the closed event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALLATRO.Sdk.Ads.Scripts.Popup
{
    // Full-screen popup: one SlideItem per card of the placement's PopupResponse.
    public class FullPopupController : MonoBehaviour
    {
        public string apiKey = string.Empty;
        public GameObject panelAd;
        public List<SlideItem> listSlideItem = new List<SlideItem>();
        private Dictionary<int, PopupResponse> dictData = new Dictionary<int, PopupResponse>();
        private string hostAddress = string.Empty;
        private PopupResponse showingData;

        // Called by AdManager when a placement's reply names this popup.
        public void SetData(int id, PopupResponse data, string host)
        {
            dictData[id] = data;
            hostAddress = host;
        }

        public void ShowAd(int id)
        {
            AdManager manager = AdManager.Instance;
            // Needs a prior SetData for this id; an unknown id throws KeyNotFoundException.
            showingData = dictData[id];
            for (var i = 0; i < listSlideItem.Count; i++)
            {
                // With 3 slides and 2 cards, the third slide is hidden; with 5 cards, only the
                // first 3 are shown.
                bool hasAd = showingData.ListAdData != null && i < showingData.ListAdData.Count;
                listSlideItem[i].gameObject.SetActive(hasAd);
                if (hasAd)
                {
                    PopupData ad = showingData.ListAdData[i];
                    listSlideItem[i].SetItem(ad.BundleId, null, manager.coinSprite, ad.Reward);
                    manager.imageLoader.GetImage(ad.Name, ad.ImgUrl, AdEnums.ImageType.POPUP, listSlideItem[i].imageBackground);
                }
            }
            panelAd.SetActive(true);
            manager.onAdInterstitialOpening?.Invoke();
            AdHelper.SendLogShowAd(apiKey, hostAddress, null, showingData.GroupId);
        }

        public bool IsAdShowing()
        {
            return showingData != null;
        }

        public void CloseAds()
        {
            panelAd.SetActive(false);
            // Expects a ShowAd before it, because the log reads showingData.GroupId.
            AdHelper.SendLogCloseAd(apiKey, hostAddress, showingData.GroupId);
            showingData = null;
            AdManager.Instance.onAdInterstitialClosed?.Invoke();
        }
    }
}
