/*
 * Describes one promoted game as decoded from JSON, where each field comes from a numeric key "1"
 * to "8".
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Ads.Scripts.MoreGame
{
    public class MoreGameData
    {
        [JsonProperty("1")]
        public string BackgroundUrl { get; set; }
        [JsonProperty("2")]
        public string IconUrl { get; set; }
        [JsonProperty("3")]
        public string StoreUrl { get; set; }
        [JsonProperty("4")]
        public string GetId { get; set; }
        [JsonProperty("5")]
        public string Name { get; set; }
        [JsonProperty("6")]
        public string Description { get; set; }
        [JsonProperty("7")] 
        public string BundleId { get; set; }
        /// <summary>
        /// A value above zero shows a coin and the amount on the item's button until the bundle is
        /// marked rewarded; ClickAd passes it to onMoreGameReward.
        /// </summary>
        [JsonProperty("8")] 
        public int Reward { get; set; }
    }
}
