/// <summary>
/// Compile-time string constants holding 15 achievement ids and one leaderboard id. The achievement
/// field names match those in GameCenterIds, but the leaderboard field name differs. These are
/// const fields, so their values are copied into the code that uses them, and any change needs
/// those callers rebuilt.
/// </summary>
public static class GPGSIds
{
	public const string achievement_galaxy_is_coming = "YOUR_GPGS_ACHIEVEMENT_ID_01";
	public const string achievement_new_reinforcement = "YOUR_GPGS_ACHIEVEMENT_ID_02";
	public const string achievement_weve_done = "YOUR_GPGS_ACHIEVEMENT_ID_03";
	public const string achievement_independence_day = "YOUR_GPGS_ACHIEVEMENT_ID_04";
	public const string achievement_facebook_like = "YOUR_GPGS_ACHIEVEMENT_ID_05";
	public const string achievement_twitter_follower = "YOUR_GPGS_ACHIEVEMENT_ID_06";
	public const string achievement_first_time_successful_upgrade = "YOUR_GPGS_ACHIEVEMENT_ID_07";
	public const string achievement_weve_got_level_2 = "YOUR_GPGS_ACHIEVEMENT_ID_08";
	public const string achievement_first_time_using_missile = "YOUR_GPGS_ACHIEVEMENT_ID_09";
	public const string achievement_first_time_using_gc = "YOUR_GPGS_ACHIEVEMENT_ID_10";
	public const string achievement_second_chance = "YOUR_GPGS_ACHIEVEMENT_ID_11";
	public const string achievement_first_time_using_the_shield = "YOUR_GPGS_ACHIEVEMENT_ID_12";
	public const string achievement_enemy_down = "YOUR_GPGS_ACHIEVEMENT_ID_13";
	public const string leaderboard_highscore = "YOUR_GPGS_LEADERBOARD_ID_01";
	public const string achievement_enemy_surround = "YOUR_GPGS_ACHIEVEMENT_ID_14";
	public const string achievement_weve_found_level_3 = "YOUR_GPGS_ACHIEVEMENT_ID_15";
}
