/*
 * Reads this enemy's stats by type from the LoadJson tables, starts it along its named path and
 * schedules its removal. The trigger handler takes damage by bullet tag. On the killing hit it
 * counts the kill, adds the score and draws an explosion and a gold effect from the GameManager
 * pools.
 */
using UnityEngine;

// A wave enemy: stats from the enemy table, flies its path once, then is removed.
public class EnemyControl : MonoBehaviour
{
	private int health, score, def;
	private MoveObj move;

	public void SetInfo(int type, WaveData wave, float timeDelay)
	{
		// Difficulty scales health, and the cast truncates it: 45 at indexHard 1.5 gives 67.
		health = (int)(LoadJson.instance.healthList[type] * GamePlayEventListener.instance.indexHard);
		score = LoadJson.instance.scoreList[type];
		def = LoadJson.instance.defendList[type];
		move = new MoveObj(this);
		move.pathName = wave.path;
		move.timeRun = wave.time;
		move.timeDelay = timeDelay;
		transform.position = iTweenPath.GetPath(wave.path)[0];
		gameObject.SetActive(true);
		move.Tween();
		// The enemy is removed delay plus run time after SetInfo, killed or not.
		Destroy(gameObject, timeDelay + wave.time);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (health <= 0)
		{
			return;
		}
		int att = MyPlaneController.instance.att;
		// Same bullet rule as the sub-boss.
		if (other.CompareTag(ListTag.TAG_DANTA))
		{
			// Damage is 30 when att equals def and 20 when def is higher; otherwise att minus def
			// if that is over 10, else 30. For example att 25, def 5 gives 20, and att 12, def 5
			// gives 30.
			health -= def == att ? 30 : def > att ? 20 : att - def > 10 ? att - def : 30;
		}
		else if (other.CompareTag(ListTag.TAG_DANTA2))
		{
			health -= (int)Constants.dmgSupport / 4;
		}
		else if (other.CompareTag(ListTag.TAG_DAN5))
		{
			health -= (int)Constants.dmgRocket;
		}
		else
		{
			return;
		}
		other.gameObject.SetActive(false);
		if (health <= 0)
		{
			Constants.totalHit.Value++;
			Constants.enemyDestroyedToday++;
			Constants.AddScore(score);
			GameManager.Instance.explosionE01Pool.New().SetInfo(transform.position);
			GameManager.Instance.goldPool.New().SetInfo(transform.position);
			Destroy(gameObject);
		}
	}
}
