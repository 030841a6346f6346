/*
 * Drives one boss wing: if fire mode is on and the object is not already tweening, it slides
 * toward x = ±1.9 on its own side, and it starts bullet pattern 5 or 6 depending on id. Bullet
 * trigger handlers lower the shared health value and push it to the health bar through UpdateHP.
 * Update watches for health at or below zero, then spawns coins and an explosion, increments
 * boss3State, stops the pattern and deactivates the wing.
 */
using ProgressBar;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boss3Wing : MonoBehaviour
{
    public GameObject heathbar;
    private float fireRate = 2.0f,
        fireRate2 = 1.50f,
        health = 100;
    public GameObject fire1;
    public int id;
    bool onStayDmg;
    ProgressBarBehaviour hpBarProcess;
    private WaitForSeconds waitStayDmg;
    float time, time2;
    void Start()
    {
        // One cached wait object is reused by every StayDamage run.
        waitStayDmg = new WaitForSeconds(0.2f);
        if (!LeanTween.isTweening(gameObject) && Constants.isFire == true)
        {
            // The side is chosen by the sign of x. For example, x = -3 moves to (-1.9, y + 0.2),
            // while x = 0 goes right to 1.9.
            if (transform.position.x < 0)
            {
                Vector3 target = new Vector3(-1.9f, transform.position.y + 0.2f, transform.position.z);
                LeanTween.move(gameObject, target, 1f);

            }
            else
            {
                Vector3 target = new Vector3(1.9f, transform.position.y + 0.2f, transform.position.z);
                LeanTween.move(gameObject, target, 1f);
            }
        }
        // UpdateHP reads this reference.
        hpBarProcess = heathbar.GetComponent<ProgressBarBehaviour>();
        if (id == 1)
            UbhShowcaseCtrl.instance.ShotUbh(5);
        else
            UbhShowcaseCtrl.instance.ShotUbh(6);
    }
    private void Update()
    {
        // Deactivating at the end stops Update, so the death effects and the boss3State increment
        // happen once per death.
        if (health <= 0)
        {
            for (int i = 0; i < 30; i++)
            {
                CoinEffControl goldExp = GameManager.Instance.goldPool.New();
                goldExp.SetInfo(transform.position);
            }
            ExplosionControl exp = GameManager.Instance.explosionBossPool.New();
            exp.SetInfo(transform.position);
            Constants.boss3State++;
            if (id == 1)
                UbhShowcaseCtrl.instance.StopUbhShot(5);
            else
                UbhShowcaseCtrl.instance.StopUbhShot(6);
            gameObject.SetActive(false);
        }
    }
    private void UpdateHP()
    {
        hpBarProcess.Value = health;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Constants.isFire == true)
        {

            if (other.CompareTag("danta"))
            {
                ExplosionControl e01_ex = GameManager.Instance.explosionE01Pool.New();
                e01_ex.SetInfo(other.transform.position);
                // At 0.5 per hit, full health of 100 takes 200 of these bullets.
                health = health - 0.5f;
                other.gameObject.SetActive(false);
                UpdateHP();
            }
            if (other.CompareTag("danta2")) //pha cau
            {
                ExplosionControl e01_ex = GameManager.Instance.explosionE01Pool.New();
                e01_ex.SetInfo(other.transform.position);
                health = health - 0.3f;
                other.gameObject.SetActive(false);
                UpdateHP();

            }
            if (other.CompareTag("dan5")) //dan xanh
            {
                health = health - 3;
                ExplosionControl e01_ex = GameManager.Instance.explosionFix2Pool.New();
                // Unlike the other hits, this explosion appears at the wing's position, not the
                // bullet's.
                e01_ex.SetInfo(transform.position);
                other.gameObject.SetActive(false);
                UpdateHP();
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)

    {
        // The shared onStayDmg flag allows one stay hit per 0.2 s window across all three tags.
        if (other.gameObject.CompareTag("dan3") && onStayDmg == false)
        {
            StartCoroutine(StayDamage(2));
            onStayDmg = true;
        }
        if (other.gameObject.CompareTag("bullet9") && onStayDmg == false)
        {
            StartCoroutine(StayDamage(2));
            onStayDmg = true;
        }
        if (other.gameObject.CompareTag("danta26") && onStayDmg == false)
        {
            // This tag's damage is applied here, and StayDamage(0) only adds the explosion, bar
            // refresh and cooldown, so the net loss is 1 per window.
            health--;
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }
    }
    /// <summary>
    /// Health can drop below zero here. Update then handles the death on the next frame.
    /// </summary>
    IEnumerator StayDamage(int dmg)
    {
        health -= dmg;
        ExplosionControl e01_ex = GameManager.Instance.explosionE01Pool.New();
        e01_ex.SetInfo(transform.position);
        UpdateHP();
        yield return waitStayDmg;
        onStayDmg = false;
    }
}
