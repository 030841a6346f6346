/*
 * Holds one leaderboard entry: id, display name, score and avatar sprite. Three constructors cover
 * the combinations; the one without a score leaves it at 0, and the one without an avatar leaves
 * it null.
 */
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class UserLeaderBoard
    {
        public UserLeaderBoard(string _id, string _name, int _score, Sprite _avatar)
        {
            score = _score;
            id = _id;
            avatar = _avatar;
            userName = _name;
        }

        public UserLeaderBoard(string _id, string _name, Sprite _avatar)
        {
            id = _id;
            avatar = _avatar;
            userName = _name;
        }

        public UserLeaderBoard(string _id, string _name, int _score)
        {
            score = _score;
            id = _id;
            userName = _name;
        }

        public int score;
        public string id;
        public Sprite avatar;
        public string userName;
    }
}
