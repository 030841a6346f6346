/*
 * Boss wing that takes damage from player projectiles through trigger contacts and shrinks a
 * health bar to match. Once health reaches zero during active, unpaused play, it spawns thirty
 * coins and a boss explosion, increments the shared boss state counter and deactivates itself.
 * Single hits subtract damage by tag. Sustained overlaps run a coroutine gated by one flag, so
 * they deal at most one tick per 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class Boss4Wing : MonoBehaviour
{
    public GameObject gun1, gun2;
    public GameObject fire1, fire2;
    public bool isFire;

    private float fireRate = 3;
    private float fireRate2 = 1.5f;
    private float health = 7000;

    private bool onStayDmg;

    float totalHealth;
    public Transform hpBar;
    Vector3 posHpBar;

    WaitForSeconds waitStayDmg;
    // Use this for initialization
    void Start()
    {
        totalHealth = health;
        waitStayDmg = new WaitForSeconds(.2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Constants.isFire && !Constants.isGamePaused )
        {
            // Death is checked only here, so health that drops during pause takes effect once play
            // resumes.
            if (health <= 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    CoinEffControl coin = GameManager.Instance.goldPool.New();
                    coin.SetInfo(transform.position);
                }
                Constants.boss4State++;
                ExplosionControl explosion = GameManager.Instance.explosionBossPool.New();
                explosion.SetInfo(transform.position);
                gameObject.SetActive(false);
            }
        }
    }

    void SetHPBar()
    {
        // The bar's x scale is the remaining health fraction, e.g. 3500 / 7000 gives 0.5;
        // totalHealth is set in Start.
        posHpBar.Set(health / totalHealth, 1, 1);
        hpBar.localScale = posHpBar;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("danta"))
        {
            ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
            explosion.SetInfo(other.transform.position);

            // Equal values cost 30, a higher boss def costs a flat 20, otherwise att minus def
            // applies, e.g. att 80 against def 50 costs 30.
            if (Boss4Control.instance.def == MyPlaneController.instance.att)
            {
                health -= 30;
            }
            else
            {
                if (Boss4Control.instance.def > MyPlaneController.instance.att)
                {
                    health -= 20;
                }
                else
                {
                    if (Boss4Control.instance.def < MyPlaneController.instance.att)
                    {
                        health -= MyPlaneController.instance.att - Boss4Control.instance.def;
                    }
                }
            }
			other.gameObject.SetActive(false);
        }

        if (other.CompareTag("danta2"))
        {
            ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
            explosion.SetInfo(other.transform.position);
            other.gameObject.SetActive(false);
        }

        if (other.CompareTag("dan5"))
        {
            health -= 50;
            ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
            explosion.SetInfo(transform.position);
            other.gameObject.SetActive(false);
        }

		// Runs after every trigger entry, including tags that changed nothing.
		SetHPBar ();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3"))
        {
            // This flag is shared by all three tags, so overlapping several of them still yields
            // one tick per wait.
            if (!onStayDmg)
            {
                StartCoroutine(StayDamage(50));
                onStayDmg = true;
            }
        }
        if (other.gameObject.CompareTag("bullet9"))
        {
            if (!onStayDmg)
            {
                StartCoroutine(StayDamage(30));
                onStayDmg = true;
            }
        }
        if (other.gameObject.CompareTag("danta26"))
        {
            if (!onStayDmg)
            {
				// Damage is applied directly and 0 is passed, so the coroutine only plays the
				// explosion and runs the cooldown.
				health -= 30;
				StartCoroutine(StayDamage(0));
                onStayDmg = true;
            }
        }
    }  

    IEnumerator StayDamage(int damage)
    {
        health -= damage;
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        explosion.SetInfo(transform.position);

        SetHPBar();

        yield return waitStayDmg; 
        // Cleared only after the wait, which reopens the next stay tick.
        onStayDmg = false;
    }
}
