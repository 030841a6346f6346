/*
 * Holds one ObjectPool per effect, each with its prefab set in the Inspector. Gameplay scripts
 * call New on a pool, and pooled objects return through Store when disabled. Awake overwrites
 * Instance, so the newest GameManager wins.
 */
using UnityEngine;

// Gameplay-scene holder of the effect pools; Instance is null outside that scene.
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public ObjectPool<ExplosionControl> explosionE01Pool = new ObjectPool<ExplosionControl>();
	public ObjectPool<ExplosionControl> explosionFix1Pool = new ObjectPool<ExplosionControl>();
	public ObjectPool<ExplosionControl> explosionFix2Pool = new ObjectPool<ExplosionControl>();
	public ObjectPool<ExplosionControl> explosionBossPool = new ObjectPool<ExplosionControl>();
	public ObjectPool<CoinEffControl> goldPool = new ObjectPool<CoinEffControl>();
	public ObjectPool<Itemcontroller> itemPool = new ObjectPool<Itemcontroller>();
	public ObjectPool<ShowScoreText> scoreAddedPool = new ObjectPool<ShowScoreText>();
	public ObjectPool<TestEffText> NotiPool = new ObjectPool<TestEffText>();

	void Awake()
	{
		Instance = this;
	}
}
