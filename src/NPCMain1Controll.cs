/*
 * Drives one pooled sub-boss enemy from spawn to death. SetInfo loads its stats from LoadJson rows
 * 9 or 10 by type, places it and activates it, and activation runs OnEnable, which starts the
 * entrance tween and the delayed StartFire coroutine. Each unpaused frame, Update moves it up and
 * then down into place, then hands off to WaitMove for endless random side-to-side roaming, while
 * keeping its claimed bullet-pattern slot pinned to posFire. The trigger callbacks subtract health
 * and flash the sprite. Update checks health every frame, plays a half-health explosion, and on
 * death pays out gold, score and a possible item before deactivating.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health, stats and movement flags are set only in SetInfo, while OnEnable resets the explosion,
/// cooldown and restart flags, so a pooled instance has to be spawned through SetInfo to start from
/// fresh state.
/// </summary>
public class NPCMain1Controll : MonoBehaviour
{
    private int totalHealth;
    private int health;
    private int atk;
    private int def;
    private int eng;
    private int score;
    private int gold;
    private bool isFire;
    private bool isRestart;
    private bool isActive;
    private float time;
    private Transform cam;
    private CircleCollider2D collider2D;
    private bool firstMove;
    private bool secondMove;
    private bool isMove;
    public SubBossType type;
    private Vector3 tempPos;
    private Vector3 newPosMove;
    private WaitForSeconds waitToFire;
    private float fireRate = 0.07f;
    public Transform hpBar;
    /// <summary>
    /// Cooldown gate for OnTriggerStay2D. StayDamage clears it 0.15 s after a hit, so stay-type
    /// damage lands at most once per window.
    /// </summary>
    private bool onStayDmg;
    /// <summary>
    /// Set once, when the collider is first enabled after the entrance.
    /// </summary>
    private bool isEnableCollis;
    private Vector3 posHpBar;
    private Vector3 textPos;
    private Vector3 posMoveFirst;
    private Vector3 posMoveSecond;
    private SpriteRenderer spriteRenderer;
    private Color colorTakeDmg;
    private Color colorCurrent;
    private WaitForSeconds waitStayDmg;
    private WaitForSeconds waitMove;
    private WaitForSeconds waitRestartShot;
    private bool isExploded;
    public Transform posFire;
    /// <summary>
    /// Index into UbhShowcaseCtrl's shot list claimed by StartFire. It stays 0 until a slot is
    /// claimed, and Update uses that to skip anchoring.
    /// </summary>
    private int shotSlot;
    private float indexHard;

    private void Awake()
    {
        waitStayDmg = new WaitForSeconds(0.15f);
        waitMove = new WaitForSeconds(3f);
        waitRestartShot = new WaitForSeconds(2f);

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        collider2D = GetComponent<CircleCollider2D>();
        cam = Camera.main.transform;
        tempPos = Vector3.zero;
        waitToFire = new WaitForSeconds(5f);
        // Per-frame steps for the rise (0.1) and the descent (0.03) in Update. They are not scaled
        // by frame time.
        posMoveFirst.Set(0f, 0.1f, 0f);
        posMoveSecond.Set(0f, 0.03f, 0f);
        // Orange damage-flash tint at 90% alpha. TurnOffAnim restores colorCurrent.
        colorTakeDmg = new Color(1f, 128f / 255f, 0f, 0.9f);
        colorCurrent = new Color(255f, 255f, 255f, 1f);
    }

    public void SetInfo(SubBossType type, Vector3 newPos)
    {
        // Incremented here and decremented only in the death branch of Update.
        Constants.countMiniBoss++;
        switch (type)
        {
            case SubBossType.SubBoss1:
                // The difficulty multiplier is applied and then truncated. For example, 1000 * 1.5
                // gives 1500, and 1000 * 1.33 gives 1330.
                health = (int)(LoadJson.instance.healthList[9] * GamePlayEventListener.instance.indexHard);
                score = LoadJson.instance.scoreList[9];
                atk = LoadJson.instance.attackList[9];
                def = LoadJson.instance.defendList[9];
                this.type = SubBossType.SubBoss1;
                // The integer Random.Range excludes its upper bound, so this gives 10 to 19 coins,
                // and SubBoss2 gives 15 to 24.
                gold = Random.Range(10, 20);
                break;
            case SubBossType.SubBoss2:
                health = (int)(LoadJson.instance.healthList[10] * GamePlayEventListener.instance.indexHard);
                score = LoadJson.instance.scoreList[10];
                atk = LoadJson.instance.attackList[10];
                def = LoadJson.instance.defendList[10];
                gold = Random.Range(15, 25);
                this.type = SubBossType.SubBoss2;
                break;
        }
        gold *= VipController.instance.x2Gold;
        totalHealth = health;
        isFire = false;
        isActive = false;
        firstMove = true;
        secondMove = false;
        transform.position = newPos;
        // The position is set before activation because OnEnable builds its tween target from the
        // current position.
        gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        isExploded = false;
        onStayDmg = false;
        isRestart = false;
        spriteRenderer.color = colorCurrent;
        // Tweens to 12 units above the spawn point over 1.5 s. This runs alongside the per-frame
        // movement in Update, and collision stays off until the tween ends.
        tempPos.Set(transform.position.x, transform.position.y + 12f, 0f);
        LeanTween.move(gameObject, tempPos, 1.5f);
        StartCoroutine(StartFire());
    }

    IEnumerator StartFire()
    {
        // Waits 5 s after each activation before claiming a slot and firing.
        yield return waitToFire;

        switch (type)
        {
            case SubBossType.SubBoss1:
                // Tries shot slots 17 down to 14 and takes the first inactive one. If all four are
                // active, nothing fires and shotSlot keeps its old value.
                for (int i = 17; i > 13; i--)
                {
                    if (!UbhShowcaseCtrl.instance._GoShotCtrlList[i].activeInHierarchy)
                    {
                        UbhShowcaseCtrl.instance.ShotUbh(i);
                        shotSlot = i;
                        break;
                    }
                }
                break;
            case SubBossType.SubBoss2:
                // Same first-free search over slots 19 down to 16.
                for (int i = 19; i > 15; i--)
                {
                    if (!UbhShowcaseCtrl.instance._GoShotCtrlList[i].activeInHierarchy)
                    {
                        UbhShowcaseCtrl.instance.ShotUbh(i);
                        shotSlot = i;
                        break;
                    }
                }
                break;
        }
        isFire = true;
    }

    private void OnDisable()
    {
        // Stops StartFire, WaitMove and any pending flash or cooldown coroutine. A pooled respawn
        // restarts StartFire from OnEnable.
        StopAllCoroutines();
    }

    void Update()
    {
        if (!Constants.isGamePaused)
        {
            if (shotSlot != 0)
            {
                // Keeps the active pattern emitter following the boss's fire point as it moves.
                if (UbhShowcaseCtrl.instance._GoShotCtrlList[shotSlot].activeInHierarchy)
                {
                    UbhShowcaseCtrl.instance._GoShotCtrlList[shotSlot].transform.position = posFire.position;
                }
            }
            if (isMove)
            {
                // WaitMove sets isMove again only at its end, so only one roaming cycle runs at a
                // time.
                StartCoroutine(WaitMove());
                isMove = false;
            }

            if (firstMove)
            {
                transform.position += posMoveFirst;
                if (transform.position.y >= 7.5f)
                {
                    firstMove = false;
                    secondMove = true;
                }
            }

            if (!firstMove && secondMove)
            {
                transform.position -= posMoveSecond;
                // The descent ends at y 2.6 and hands over to the roaming loop.
                if (transform.position.y <= 2.6f)
                {
                    secondMove = false;
                    isMove = true;
                }
            }
            // The collider turns on only after both scripted moves end and no tween is running, so
            // the boss can't be hit during its entrance.
            if (!firstMove && !secondMove && !LeanTween.isTweening(gameObject))
            {
                if (!isEnableCollis)
                {
                    isActive = true;
                    collider2D.enabled = true;
                    isEnableCollis = true;
                }
            }
        }
        else
        {
            // Pausing stops the pattern once. isFire prevents repeated StopUbhShot calls.
            if (isFire)
            {
                UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
                isFire = false;
            }
        }

        if (Constants.won || Constants.lose)
        {
            if (isFire)
            {
                UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
                isFire = false;
            }
        }

        // Refires the claimed slot. isRestart blocks further restarts until RestartShot clears it
        // 2 s later.
        if (Constants.isRestartFire && !isRestart)
        {
            UbhShowcaseCtrl.instance.ShotUbh(shotSlot);
            StartCoroutine(RestartShot());
            isRestart = true;
        }

        // Integer halving, so a total of 1001 triggers below 500. isExploded is reset in OnEnable,
        // so this explosion plays once per spawn.
        if (health < (totalHealth / 2) && !isExploded)
        {
            ExplosionControl explosion = GameManager.Instance.explosionFix1Pool.New();
            explosion.SetInfo(transform.position);
            isExploded = true;
        }

        // Runs in the same frame as the half-health check, so a one-shot kill plays both
        // explosions.
        if (health <= 0)
        {
            Constants.totalHit.Value++;
            ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
            explosion.SetInfo(transform.position);
            for (int i = 0; i < gold; i++)
            {
                CoinEffControl coin = GameManager.Instance.goldPool.New();
                coin.SetInfo(transform.position);
            }
            DropItem();
            Constants.AddScore(score);
            ShowText();
            Constants.countMiniBoss--;
            UbhShowcaseCtrl.instance.StopUbhShot(shotSlot);
            gameObject.SetActive(false);
        }
    }

    IEnumerator RestartShot()
    {
        yield return waitRestartShot;
        isRestart = false;
    }

    IEnumerator WaitMove()
    {
        // Picks the side of the first leg. The branches flip i so the second leg goes to the other
        // side.
        int i = Random.Range(0, 2);
        if (i == 1)
        {
            // Targets are absolute world positions: x between -3.2 and -1 (or 1 and 3.2 on the
            // right), y between 1 and 2.5.
            newPosMove.Set(-Random.Range(1f, 3.2f), Random.Range(1f, 2.5f), 0f); ;
            LeanTween.move(gameObject, newPosMove, 3f);
            i = 2;
        }
        else
        {
            newPosMove.Set(Random.Range(1f, 3.2f), Random.Range(1f, 2.5f), 0f);
            LeanTween.move(gameObject, newPosMove, 3f);
            i = 1;
        }
        // The 3 s wait matches the tween length, so each leg finishes before the next starts.
        yield return waitMove;

        if (i == 1)
        {
            newPosMove.Set(-Random.Range(1f, 3.2f), Random.Range(1f, 2.5f), 0f); ;
            LeanTween.move(gameObject, newPosMove, 3f);
            i = 2;
        }
        else
        {
            newPosMove.Set(Random.Range(1f, 3.2f), Random.Range(1f, 2.5f), 0f);
            LeanTween.move(gameObject, newPosMove, 3f);
            i = 1;
        }
        yield return waitMove;
        // Tells Update to start the next two-leg cycle.
        isMove = true;
    }

    void SetHpBar()
    {
        // Only the x scale changes. For example, 450 of 900 health gives a bar at 0.5 width.
        posHpBar.Set((float)health / (float)totalHealth, 1f, 1f);
        hpBar.localScale = posHpBar;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(ListTag.TAG_DANTA))
        {
            // Damage tiers compare defence with the player's attack. Equal attack and defence
            // costs 30, and higher defence costs 20.
            if (def == MyPlaneController.instance.att)
            {
                health -= 30;
            }
            else if (def > MyPlaneController.instance.att)
            {
                health -= 20;
            }
            else if (def < MyPlaneController.instance.att)
            {
                // A gap over 10 deals the gap itself, and a smaller gap deals 30. For example, att
                // 25 and def 10 deal 15, while att 15 and def 10 deal 30.
                if ((MyPlaneController.instance.att - def) > 10)
                {
                    health -= MyPlaneController.instance.att - def;
                }
                else
                {
                    health -= 30;
                }
            }
            other.gameObject.SetActive(false);
            spriteRenderer.color = colorTakeDmg;
            StartCoroutine(TurnOffAnim());
        }
        if (other.CompareTag(ListTag.TAG_DANTA2))
        {
            // The cast happens before the division, so this is integer division. For example, a
            // dmgSupport of 10.9 becomes 10 / 4 = 2.
            health -= (int)Constants.dmgSupport / 4;
            other.gameObject.SetActive(false);
            spriteRenderer.color = colorTakeDmg;
            StartCoroutine(TurnOffAnim());
        }

        if (other.CompareTag(ListTag.TAG_DAN5))
        {
            health -= (int)Constants.dmgRocket;
            ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
            explosion.SetInfo(transform.position);
            other.gameObject.SetActive(false);
            spriteRenderer.color = colorTakeDmg;
            StartCoroutine(TurnOffAnim());
        }
        // The bar is refreshed after every trigger entry, whether or not a tag matched.
        SetHpBar();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // This contact deals 100 per tick, with a tick at most every 0.15 s while the contact
        // stays.
        if (other.gameObject.CompareTag(ListTag.TAG_DAN3) && !onStayDmg)
        {
            StartCoroutine(StayDamage(100));
            onStayDmg = true;
        }
        // Uses the same tiers as the bullet hit with larger values: 100 if equal, 70 if defence is
        // higher, the gap times 3 if it is over 10, otherwise 70. StayDamage(0) only starts the
        // cooldown.
        if (other.gameObject.CompareTag(ListTag.TAG_BULLET9) && !onStayDmg)
        {
            StartCoroutine(TurnOffAnim());
            if (def == MyPlaneController.instance.att)
            {
                health -= 100;
            }
            else if (def > MyPlaneController.instance.att)
            {
                health -= 70;
            }
            else if (def < MyPlaneController.instance.att)
            {
                if ((MyPlaneController.instance.att - def) > 10)
                {
                    health -= (MyPlaneController.instance.att - def) * 3;
                }
                else
                {
                    health -= 70;
                }
            }
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }

        if (other.gameObject.CompareTag(ListTag.TAG_DANTA26) && !onStayDmg)
        {
            health -= 30;
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }
    }

    /// <summary>
    /// Applies damage, flashes the sprite and redraws the bar at once, then reopens the stay-damage
    /// gate after 0.15 s.
    /// </summary>
    IEnumerator StayDamage(int dmg)
    {
        health -= dmg;
        spriteRenderer.color = colorTakeDmg;
        StartCoroutine(TurnOffAnim());
        SetHpBar();

        yield return waitStayDmg;
        onStayDmg = false;
    }

    IEnumerator TurnOffAnim()
    {
        yield return waitStayDmg;
        spriteRenderer.color = colorCurrent;
    }

    void DropItem()
    {
        // 5 rolls out of 200 drop an item, a 2.5% chance per death.
        int i = Random.Range(0, 200);
        if (i < 5)
        {
            Itemcontroller item = GameManager.Instance.itemPool.New();

            // Each item index covers a band of 5 of the 35 rolls.
            int j = Random.Range(0, 35);
            if (j < 5)
            {
                item.SetInfo(0, transform.position);
            }
            if (j >= 5 && j < 10)
            {
                item.SetInfo(1, transform.position);
            }
            if (j >= 10 && j < 15)
            {
                item.SetInfo(2, transform.position);
            }
            if (j >= 15 && j < 20)
            {
                item.SetInfo(3, transform.position);
            }
            if (j >= 20 && j < 25)
            {
                item.SetInfo(4, transform.position);
            }
            if (j >= 25 && j < 30)
            {
                item.SetInfo(5, transform.position);
            }
            if (j >= 30 && j < 35)
            {
                item.SetInfo(6, transform.position);
            }
        }
    }

    void ShowText()
    {
        // The score popup appears half a unit above the boss.
        textPos.Set(transform.position.x, transform.position.y + 0.5f, 0f);

        ShowScoreText clone = GameManager.Instance.scoreAddedPool.New();
        clone.SetInfo(score, textPos);
    }

}
