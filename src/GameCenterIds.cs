/// <summary>
/// Compile-time string constants with the same 15 achievement field names as GPGSIds, each mapped
/// to its own id string, plus one leaderboard id. These are const fields, so callers hold copies of
/// the values and must be rebuilt after a change.
/// </summary>
public static class GameCenterIds
{
	public const string achievement_weve_found_level_3 = "upgrade3rd";
	public const string achievement_galaxy_is_coming ="shipunlock3rd";
	public const string achievement_new_reinforcement = "shipunlock1st";
	public const string achievement_weve_done = "upgrade4th";
	public const string leaderboard_captain_galaxy = "highscore01";
	public const string achievement_twitter_follower = "twitterfollow";
	public const string achievement_independence_day = "enemy1000";
	public const string achievement_facebook_like = "facebooklike";
	public const string achievement_first_time_using_missile = "missle1st";
	public const string achievement_first_time_successful_upgrade = "upgrade1st";
	public const string achievement_weve_got_level_2 = "upgrade2nd";
	public const string achievement_first_time_using_gc = "galaxycrew1st";
	public const string achievement_second_chance = "shipunlock2nd";
	public const string achievement_enemy_down = "enemy100";
	public const string achievement_enemy_surround = "enemy500";
	public const string achievement_first_time_using_the_shield = "shield1st";
}
