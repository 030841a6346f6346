/*
 * Drives a boss that descends into view, sweeps sideways, swaps its sprite parts for a Spine
 * skeleton, and takes damage from player shots until its bar empties. Update moves the boss down
 * until y reaches 2.2, then turns on global fire, map scrolling and collisions. Once fire is on,
 * the wings tween to their target points and HideSprite switches to the skeleton two seconds
 * later. The trigger handlers lower both raw health and indexHealth, a 0-100 value that UpdateHP
 * pushes to the progress bar. Update reacts to indexHealth: at 30 or below it plays the change
 * animation once and switches the shot animation, and at 0 or below it drops coins, stops the
 * bullet patterns and deactivates the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EazyTools.SoundManager;
using Spine.Unity;
using ProgressBar;

public class Boss2Control : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it points at the most recently started boss.
    /// </summary>
    public static Boss2Control instance;
    public GameObject body;
    public GameObject wing1;
    public GameObject wing2;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject spineBoss;
    public GameObject tongggle1;
    public GameObject tongggle2;
    public GameObject heathBar;
    public GameObject laser;

    [SpineAnimation]
    public string changeAnim = default;
    [SpineAnimation]
    public string shot1Anim = default;
    [SpineAnimation]
    public string shot2Anim = default;
    private SkeletonAnimation skeletonAnimation;
    public GameObject warningBanner;
    /// <summary>
    /// Raw health from LoadJson; hits lower it, but only indexHealth drives the bar, the phase
    /// change and death.
    /// </summary>
    int health;
    int atk;
    int def;
    int eng;
    int score;
    public bool isFire;
    int gold;
    /// <summary>
    /// Seconds FixedUpdate counts before it forces the laser on while the public isFire flag is
    /// true.
    /// </summary>
    private float fireRate = 5f;
    /// <summary>
    /// Stays 0 until the wing tween has started, so that block runs once.
    /// </summary>
    int counter = 0;
    int counter2 = 0;
    bool firstMove;
    bool isChange;
    /// <summary>
    /// Period for the PingPong in Update; one full up-and-down cycle takes 2 * 3 = 6 seconds.
    /// </summary>
    private float duration = 3f;
    /// <summary>
    /// Per-frame sideways step; Update replaces it with a 0.02 step left or right at the x = ±2.5
    /// bounds.
    /// </summary>
    Vector3 movement = Vector3.left * 0.01f;
    Vector3 movement2 = Vector3.up * 0.004f;

    /// <summary>
    /// Bar value counting down from 100.
    /// </summary>
    float indexHealth;
    /// <summary>
    /// False until the descent ends, so OnTriggerEnter2D ignores hits while the boss enters.
    /// </summary>
    bool allowCollis;
    /// <summary>
    /// Set when a stay hit lands and cleared 0.2 s later by StayDamage, so beams deal at most one
    /// hit per window.
    /// </summary>
    bool onStayDmg;
    float barPerHealth;
    ProgressBarBehaviour hpBarProcess;
    Vector3 posMoveFirst;
    WaitForSeconds waitStayDmg;

    float time;

    /// <summary>
    /// Caches the 0.2 s wait that every StayDamage reuses and adds this boss to the global boss
    /// count, which the death branch decrements.
    /// </summary>
    private void Awake()
    {
        waitStayDmg = new WaitForSeconds(0.2f);
        Constants.delayBossAtt = 6;

        Constants.countBoss++;
    }
    void Start()
    {
        instance = this;
        indexHealth = 100;
        // All four stats come from entry 12 of the LoadJson lists.
        health = LoadJson.instance.healthList[12];
        score = LoadJson.instance.scoreList[12];
        atk = LoadJson.instance.attackList[12];
        def = LoadJson.instance.defendList[12];
        gold = Random.Range(40, 80);
        // Scales raw damage to the 0-100 bar. With health 5000, barPerHealth is 0.02, so a 30-point
        // hit removes 0.6 from indexHealth.
        barPerHealth = 100f / health;

        // Shows the warning and stops the player's fire and the map scroll; Update turns both back
        // on when the descent ends.
        warningBanner.SetActive(true);

        MyPlaneController.instance.fireRocket = false;
        GamePlayEventListener.instance.supportPlane[(int)Constants.currentPlane - 1].SetActive(false);
        Constants.isMoveMap = false;
        firstMove = false;
        MyPlaneController.instance.isFire = false;

        hpBarProcess = heathBar.GetComponent<ProgressBarBehaviour>();
        skeletonAnimation = spineBoss.GetComponent<SkeletonAnimation>();
        UpdateHP();

        // The boss moves down 0.014 units each frame until it reaches its fighting height.
        posMoveFirst.Set(0f, -.014f, 0f);
    }
    void Update()
    {
        if (!Constants.isGamePaused)
        {
            if (!firstMove)
            {
                transform.position += posMoveFirst;

                // Once y reaches 2.2, collisions start counting and the first bullet pattern
                // begins.
                if (transform.position.y <= 2.2f)
                {
                    firstMove = true;
                    Constants.isFire = true;
                    Constants.isMoveMap = true;
                    MyPlaneController.instance.isFire = true;
                    SoundController.instance.StopAllSound();
                    SoundController.instance.PlaySound(9);
                    UbhShowcaseCtrl.instance.ShotUbh(1);
                    allowCollis = true;
                }
            }

            // The patrol only runs while neither wing is tweening, so the boss holds still during
            // the 2 s wing move.
            if (Constants.isFire && !LeanTween.isTweening(wing1) && !LeanTween.isTweening(wing2))
            {
                if (gameObject.transform.position.x > 2.5f)
                {
                    movement = Vector3.left * 0.02f;
                }
                else if (gameObject.transform.position.x < -2.5f)
                {
                    movement = Vector3.right * 0.02f;
                }
                transform.Translate(movement);
            }

            // The 2 s wing tween matches the 2 s delay in HideSprite, so the skeleton appears as
            // the wings arrive.
            if (Constants.isFire && counter == 0)
            {
                LeanTween.move(wing1, tongggle1.transform.position, 2f).setEase(LeanTweenType.easeInOutExpo);
                LeanTween.move(wing2, tongggle2.transform.position, 2f).setEase(LeanTweenType.easeInOutExpo);

                StartCoroutine(HideSprite());
                counter = 1;
            }

            // counter2 makes the mid-fight burst of 20 coins, the wing explosions and the form
            // change run once.
            if (indexHealth <= 30 && counter2 == 0)
            {
                for (int i = 0; i < 20; i++)
                {
                    CoinEffControl e = GameManager.Instance.goldPool.New();
                    e.SetInfo(transform.position);
                }

                ExplosionControl e2 = GameManager.Instance.explosionFix2Pool.New();
                e2.SetInfo(wing1.transform.position);

                ExplosionControl e3 = GameManager.Instance.explosionFix2Pool.New();
                e3.SetInfo(wing2.transform.position);
                counter2 = 1;

                // isChange keeps ActiveAnimShot from overriding the change animation while it
                // plays.
                StartCoroutine(WaitChangeAnim());
            }


            // Death is judged by the bar value, not raw health. Deactivating the object stops
            // Update, so this branch runs once.
            if (indexHealth <= 0)
            {
                Constants.totalHit.Value += 1;
                for (int i = 0; i < gold; i++)
                {
                    CoinEffControl e = GameManager.Instance.goldPool.New();
                    e.SetInfo(transform.position);
                }
                ExplosionControl e4 = GameManager.Instance.explosionBossPool.New();
                e4.SetInfo(transform.position);

                // Balances the increment made in Awake.
                Constants.countBoss--;
                UbhShowcaseCtrl.instance.StopUbhShot(1);
                UbhShowcaseCtrl.instance.StopUbhShot(2);
                UbhShowcaseCtrl.instance.StopUbhShot(3);

                gameObject.SetActive(false);
            }

            // Re-applies the shot animation each frame once the skeleton is visible, except during
            // the change animation.
            if (spineBoss.activeInHierarchy && !isChange)
            {
                ActiveAnimShot();
            }

            // t stays below 0.3 while Time.time / 3 is in [0, 0.3) or (1.7, 2], so the laser is on
            // for about 1.8 s of every 6 s, and only while fire is on.
            float t = Mathf.PingPong(Time.time / duration, 1.0f);
            if (t < 0.3f && Constants.isFire)
            {
                laser.SetActive(true);
            }
            else
            {
                laser.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plays changeAnim once and clears global fire for 0.5 s. That also pauses the sideways patrol
    /// and turns the laser off in Update.
    /// </summary>
    IEnumerator WaitChangeAnim()
    {
        isChange = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = changeAnim;
        Constants.isFire = false;
        yield return new WaitForSeconds(.5f);
        Constants.isFire = true;
        isChange = false;
    }

    /// <summary>
    /// Uses shot2Anim at or below 30 on the bar and shot1Anim above it, looping either way.
    /// </summary>
    public void ActiveAnimShot()
    {
        if(indexHealth <= 30)
        {
            skeletonAnimation.AnimationName = shot2Anim;
        }
        else
        {
            skeletonAnimation.AnimationName = shot1Anim;
        }
        skeletonAnimation.loop = true;
        
    }

    /// <summary>
    /// Hides the sprite body, wings and guns, shows the Spine object and fetches its
    /// SkeletonAnimation again.
    /// </summary>
    IEnumerator HideSprite()
    {
        yield return new WaitForSeconds(2f);

        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        wing1.GetComponent<SpriteRenderer>().enabled = false;
        wing2.GetComponent<SpriteRenderer>().enabled = false;
        gun1.GetComponent<SpriteRenderer>().enabled = false;
        gun2.GetComponent<SpriteRenderer>().enabled = false;
        spineBoss.SetActive(true);
        skeletonAnimation = spineBoss.GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// After fireRate seconds with isFire set, turns the laser on and resets the timer. If the
    /// laser is already active, the timer keeps growing. Update also sets the laser each frame from
    /// its PingPong window.
    /// </summary>
    void FixedUpdate()
    {
        time += Time.fixedDeltaTime;
        if (time >= fireRate && isFire)
        {
            if (!laser.activeInHierarchy)
            {
                laser.SetActive(true);
                time = 0;
            }
        }
    }

    void UpdateHP()
    {
        hpBarProcess.Value = indexHealth;
    }

    /// <summary>
    /// Hits count only after the entry descent. Every hit lowers both health and the bar value by
    /// the same raw amount.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (allowCollis)
        {
            if (other.CompareTag("danta"))
            {
                ExplosionControl e = GameManager.Instance.explosionE01Pool.New();
                e.SetInfo(other.transform.position);
                // Equal att and def deal 30, higher def deals a flat 20, and lower def deals att -
                // def. With att 50 and def 35, this removes 15 health and 15 * barPerHealth from
                // the bar.
                if (def == MyPlaneController.instance.att)
                {
                    health -= 30;
                    indexHealth -= 30 * barPerHealth;
                }
                else if (def > MyPlaneController.instance.att)
                {
                    health -= 20;
                    indexHealth -= 20 * barPerHealth;
                }
                else if (def < MyPlaneController.instance.att)
                {
                    health -= (MyPlaneController.instance.att - def);
                    indexHealth -= (MyPlaneController.instance.att - def) * barPerHealth;
                }
                // Hides the bullet so it hits only once.
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            if (other.CompareTag("danta2"))
            {
                ExplosionControl e = GameManager.Instance.explosionE01Pool.New();
                e.SetInfo(other.transform.position);
                // The cast happens before the integer division, so a dmgSupport of 90.9 becomes 90
                // and deals 22.
                health -= (int)Constants.dmgSupport / 4;
                indexHealth -= ((int)Constants.dmgSupport / 4) * barPerHealth;
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            // Rockets and dan5 shots deal the truncated dmgRocket, with the explosion placed at
            // the boss rather than at the shot.
            if (other.CompareTag("rocket") || other.CompareTag("dan5"))
            {
                health -= (int)Constants.dmgRocket;
                indexHealth -= (int)Constants.dmgRocket * barPerHealth;
                ExplosionControl e = GameManager.Instance.explosionFix2Pool.New();
                e.SetInfo(transform.position);
                other.gameObject.SetActive(false);
                UpdateHP();
            }
        }
    }
    /// <summary>
    /// Beam-type hits arrive here every physics step. Unlike OnTriggerEnter2D, these hits are not
    /// gated by allowCollis.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3") && !onStayDmg)
        {

            // dan3 deals its 100 inside StayDamage.
            StartCoroutine(StayDamage(100));
            onStayDmg = true;
        }

        if (other.gameObject.CompareTag("bullet9") && !onStayDmg)
        {
            // Follows the bullet rule with larger values: 100, 70, or twice att - def.
            // StayDamage(0) then adds only the explosion, the bar update and the cooldown.
            if (def == MyPlaneController.instance.att)
            {
                health -= 100;
                indexHealth -= 100 * barPerHealth;
            }
            else if (def > MyPlaneController.instance.att)
            {
                health -= 70;
                indexHealth -= 70 * barPerHealth;
            }
            else if (def < MyPlaneController.instance.att)
            {
                health -= (MyPlaneController.instance.att - def) * 2;
                indexHealth -= ((MyPlaneController.instance.att - def) * 2) * barPerHealth;
            }
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }

        if (other.gameObject.CompareTag("danta26") && !onStayDmg)
        {
            health -= 30;
            indexHealth -= 30 * barPerHealth;
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }

    }

    /// <summary>
    /// Applies damage at once, spawns an explosion at the boss, refreshes the bar, then clears
    /// onStayDmg after the cached 0.2 s wait.
    /// </summary>
    IEnumerator StayDamage(int damage)
    {
        health -= damage;
        ExplosionControl e = GameManager.Instance.explosionE01Pool.New();
        e.SetInfo(transform.position);
        indexHealth -= damage * barPerHealth;
        UpdateHP();
        yield return waitStayDmg;
        onStayDmg = false;
    }

}
