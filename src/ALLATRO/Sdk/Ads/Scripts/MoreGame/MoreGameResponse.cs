/*
 * Holds a decoded more-games reply: a group id used in show and close logs, and the list of ads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Ads.Scripts.MoreGame
{
    public class MoreGameResponse
    {
        [JsonProperty("1")]
        public string GroupId { get; set; }
        
        [JsonProperty("2")]
        public List<MoreGameData> ListAdData { get; set; }
        
    }
}
