/*
 * Counts itself into Constants.countBoss in Awake and takes its score and defense from the
 * LoadJson tables. Update moves it down until y reaches 2.2 and sets isFire. It then waits for its
 * boss state to reach 2 before it scores, explodes and deactivates.
 */
using UnityEngine;

// Boss 4 body (Boss 3's too, with boss = 3): descends, opens fire, and dies once both wings are down.
public class Boss4Control : MonoBehaviour
{
	public static Boss4Control instance;
	public int def, boss = 4;
	private int score;
	private bool isEntered;

	void Awake()
	{
		instance = this;
		Constants.countBoss++;
	}

	void Start()
	{
		// The index is 10 + boss: 14 for boss 4 and 13 for boss 3.
		score = LoadJson.instance.scoreList[10 + boss];
		def = LoadJson.instance.defendList[10 + boss];
	}

	void Update()
	{
		if (Constants.isGamePaused)
		{
			return;
		}
		if (!isEntered)
		{
			transform.position += new Vector3(0f, -0.014f, 0f);
			if (transform.position.y <= 2.2f)
			{
				isEntered = true;
				Constants.isFire = true;
			}
		}
		else if ((boss == 3 ? Constants.boss3State : Constants.boss4State) >= 2)
		{
			Constants.totalHit.Value++;
			Constants.AddScore(score);
			GameManager.Instance.explosionBossPool.New().SetInfo(transform.position);
			Constants.countBoss--;
			gameObject.SetActive(false);
		}
	}
}
