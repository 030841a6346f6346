/*
 * Static helpers for Facebook Graph calls: ParseScores reads a scores reply and GetPictureURL
 * builds a profile picture query path.
 */
using System.Collections.Generic;
using Facebook.Unity;

namespace com.miralio.sdkminigame
{
    public static class UtilFacebook
    {
        // Best score in a /me/scores reply: 0 when it holds none, -1 without data.
        public static int ParseScores(IGraphResult result)
        {
            object data;
            if (result == null || result.ResultDictionary == null || !result.ResultDictionary.TryGetValue("data", out data) || !(data is List<object>))
            {
                return -1;
            }
            int best = 0;
            foreach (object entry in (List<object>)data)
            {
                var score = entry as Dictionary<string, object>;
                int value;
                // Entries that are not objects, lack a score or hold a score that is not an int
                // are skipped; for example, scores 40 and 120 give 120.
                if (score != null && score.ContainsKey("score") && int.TryParse(score["score"].ToString(), out value) && value > best)
                {
                    best = value;
                }
            }
            return best;
        }

        public static string GetPictureURL(string facebookId, int width, int height)
        {
            // A relative Graph path with no escaping; for example, ("42", 128, 128) gives
            // /42/picture?width=128&height=128.
            return "/" + facebookId + "/picture?width=" + width + "&height=" + height;
        }
    }
}
