/*
 * Pairs one PopupData entry with its response's id and group id. It also carries a Sprite and a
 * TryLoadCount, which start as null and 0 for callers to fill in.
 */
using ALLATRO.Sdk.Ads.Scripts.Popup;
using UnityEngine;

namespace Assets.Ads.Scripts.Popup
{
    public class NotFullPopupData
    {
        public NotFullPopupData(int id, string groupId, PopupData adData)
        {
            Id = id;
            GroupId = groupId;
            AdData = adData;
        }

        public int Id { get; set; }
        public string GroupId { get; set; }
        public PopupData AdData { get; set; }
        public Sprite Sprite { get; set; }
        public int TryLoadCount { get; set; }
    }
}
