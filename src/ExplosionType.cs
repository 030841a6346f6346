/// <summary>
/// Numbered from zero in order; ExplosionE01 is the default value.
/// </summary>
public enum ExplosionType
{
	/* For enemies, all of them should have explosion */
	ExplosionE01,
	/* For user ship, only boss, fix 1 and fix 2 has their explosion, other is the number of shot (gun level) */
	ExplosionFix1,
	ExplosionFix2,
	ExplosionBoss,
	ExplosionAll,
	ExplosionUpgrade
}
