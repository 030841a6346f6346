/// <summary>
/// Which sub-boss variant; SubBoss1 is the zero default.
/// </summary>
public enum SubBossType
{
	SubBoss1,
	SubBoss2
}
