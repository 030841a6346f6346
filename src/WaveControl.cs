using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Plays the loaded level: waves, then the sub-boss (asked of InitBoss) and the boss prefab, then sets Constants.won.
public class WaveControl : MonoBehaviour
{
	public static WaveControl instance;
	public int pathType;
	public EnemyControl[] enemies;

	void Awake()
	{
		instance = this;
	}

	IEnumerator Start()
	{
		// MapControll loads the level data in its Start.
		yield return null;
		LevelData data = LoadJson.instance.level;
		if (data == null)
		{
			yield break;
		}
		foreach (WaveData wave in data.waves)
		{
			pathType = wave.pathType;
			List<EnemyControl> spawned = new List<EnemyControl>();
			for (int i = 0; i < wave.count; i++)
			{
				EnemyControl enemy = Instantiate(enemies[wave.enemy]);
				enemy.SetInfo(wave.enemy, wave, i * wave.delay);
				spawned.Add(enemy);
			}
			while (spawned.Exists(e => e != null))
			{
				yield return null;
			}
		}
		if (data.subBoss > 0)
		{
			InitBoss.instance.isSpawned = false;
			while (!InitBoss.instance.isSpawned || Constants.countMiniBoss > 0)
			{
				yield return null;
			}
		}
		if (data.boss > 0)
		{
			Instantiate(Resources.Load("Boss" + data.boss), transform.position, Quaternion.identity);
		}
		yield return null;
		while (Constants.countBoss > 0)
		{
			yield return null;
		}
		// The last coins land before the win popup pays; a lost run wins only once revived.
		yield return new WaitForSeconds(2f);
		while (Constants.lose)
		{
			yield return null;
		}
		Constants.won = true;
	}
}
