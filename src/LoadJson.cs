/*
 * Awake keeps the first instance across scenes. The load methods deserialize text assets from
 * Resources into the stat lists and the level. On a missing asset or bad JSON the error is logged,
 * and the fields keep their earlier values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

// Enemy stat table (index 0-8 enemies, 9-10 sub-bosses, 11-14 bosses 1-4) and the current level's waves.
public class LoadJson : MonoBehaviour
{
	public static LoadJson instance;
	public List<int> healthList, scoreList, attackList, defendList;
	public LevelData level;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public void LoadJsonDataEnemy()
	{
		try
		{
			string readString = Resources.Load<TextAsset>("Json/Enemy").text;
			EnemyTable table = JsonConvert.DeserializeObject<EnemyTable>(readString);
			// The four lists are parallel, indexed by the type that EnemyControl.SetInfo receives.
			healthList = table.health;
			scoreList = table.score;
			attackList = table.attack;
			defendList = table.defend;
		}
		catch (Exception error)
		{
			Debug.Log(error.ToString());
		}
	}

	// levelName is a file name under Resources/Json/Level, e.g. "LevelData1".
	public void LoadJsonDataLevel(string levelName)
	{
		try
		{
			string readString = Resources.Load<TextAsset>("Json/Level/" + levelName).text;
			level = JsonConvert.DeserializeObject<LevelData>(readString);
		}
		catch (Exception error)
		{
			Debug.Log(error.ToString());
		}
	}
}

/// <summary>
/// Property names match the JSON keys.
/// </summary>
public class EnemyTable
{
	public List<int> health { get; set; }
	public List<int> score { get; set; }
	public List<int> attack { get; set; }
	public List<int> defend { get; set; }
}
public class LevelData
{
	public List<WaveData> waves { get; set; }
	public int subBoss { get; set; }
	public int boss { get; set; }
}
/// <summary>
/// EnemyControl uses path as an iTweenPath name, and time as both the tween length and the lifetime
/// after the delay.
/// </summary>
public class WaveData
{
	public int enemy { get; set; }
	public int count { get; set; }
	public string path { get; set; }
	public float time { get; set; }
	public float delay { get; set; }
	public int pathType { get; set; }
}
