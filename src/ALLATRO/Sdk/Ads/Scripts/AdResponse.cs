/*
 * Generic JSON reply envelope: an error code plus content deserialized as T.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Ads.Scripts
{
    public class AdResponse<T>
    {
        [JsonProperty("error")]
        public int error;
        [JsonProperty("content")]
        public T content;
    }
}
