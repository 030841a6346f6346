/*
 * Wraps Unity's Social API in one shared manager. Authenticate signs in the local user,
 * UpdateAchievement maps a numeric id to an achievement string and reports progress, and
 * SaveHighScore posts to one fixed leaderboard, with results arriving through callbacks.
 */
using UnityEngine;

public class GameCenterManager : Singleton<GameCenterManager> {

    static System.Action<bool> staticCallback;

    // Use this for initialization
    void Start () {
        
    }

    public void Authenticate(System.Action<bool> callback) {
        Social.localUser.Authenticate (callback);

    }
	/// <summary>
	/// progressPercent defaults to 100, which reports the achievement as fully earned.
	/// </summary>
	public void UpdateAchievement(int id, float progressPercent=100.0f, System.Action<bool> callback=null){

        // Find the achievement
        Debug.Log ("call UpdateAchievement : ");
		string achievementId = string.Empty;
		// An id outside 1 to 15 matches no case, so achievementId keeps its initial value.
		switch (id) {
		case 1:
			achievementId = "upgrade1st";
			break;
		case 2:
			achievementId = "missle1st";
			break;
		case 3:
			achievementId = "galaxycrew1st";
			break;
		case 4:
			achievementId = "shield1st";
			break;
		case 5:
			achievementId = "upgrade2nd";
			break;
		case 6:
			achievementId = "upgrade3rd";
			break;
		case 7:
			achievementId = "upgrade4th";
			break;
		case 8:
			achievementId = "shipunlock1st";
			break;
		case 9:
			achievementId = "shipunlock2nd";
			break;
		case 10:
			achievementId = "shipunlock3rd";
			break;
		case 11:
			achievementId = "enemy100";
			break;
		case 12:
			achievementId = "enemy500";
			break;
		case 13:
			achievementId = "enemy1000";
			break;
		case 14:
			achievementId = "facebooklike";
			break;
		case 15:
			achievementId = "twitterfollow";
			break;

		}
        // The wrapper lambda lets callers pass no callback, since it forwards the result only when
        // one was given.
        Social.ReportProgress(achievementId, progressPercent, (result) => {
            if(null != callback) {
                callback(result);
            }
        });

	}

	public  void AchievementProgressCallback (bool result)
	{
		Debug.Log ("update achievement Poregress : " + result.ToString ());
	}

    public void SaveHighScore (int newHighscore)
    {

		string LeaderboardID = "highscore01";


		// Built once on the first call and reused for later scores; it ignores the success flag.
		if (staticCallback == null) {
			staticCallback = (bool success) => {

			};
			
		}
		Social.ReportScore(newHighscore, LeaderboardID,staticCallback);
    }

}
