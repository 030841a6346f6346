/*
 * Gives Newtonsoft.Json the shapes for popup ad data. Each property binds to a numeric key rather
 * than to its own name. A PopupResponse wraps a list of PopupData entries together with its own
 * id, type, group and reward.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Ads.Scripts.Popup
{
    public class PopupData
    {
        /// <summary>
        /// Because of these attributes, the payload must use the keys "1" to "6"; a key such as
        /// "Name" would not bind.
        /// </summary>
        [JsonProperty("1")] public string Name { get; set; }
        [JsonProperty("2")] public string ImgUrl { get; set; }
        [JsonProperty("3")] public string StoreUrl { get; set; }
        [JsonProperty("4")] public string GetId { get; set; }
        [JsonProperty("5")] public string BundleId { get; set; }
        [JsonProperty("6")] public int Reward { get; set; }
    }

    public class PopupResponse
    {
        [JsonProperty("1")] public int Id { get; set; }
        [JsonProperty("2")] public int AdType { get; set; }
        [JsonProperty("3")] public string GroupId { get; set; }
        [JsonProperty("4")] public List<PopupData> ListAdData { get; set; }
        /// <summary>
        /// A reward exists both here and on each entry in ListAdData, under key "5" here and key
        /// "6" there.
        /// </summary>
        [JsonProperty("5")] public int Reward { get; set; }
    }
}
