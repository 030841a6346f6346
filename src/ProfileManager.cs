/// <summary>
/// Static settings profile; its vipGalaxy value, default 0, persists in PlayerPrefs.
/// </summary>
public static class ProfileManager
{
	public static SettingProfile settingProfile = new SettingProfile();

	public class SettingProfile
	{
		public SecureInt vipGalaxy = new SecureInt(0, "vipGalaxy");
	}
}
