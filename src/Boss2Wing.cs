/*
 * Runs one boss wing: five seconds after it starts, it launches a bullet pattern chosen by id, and
 * it absorbs player shots with explosions but takes no damage itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss2Wing : MonoBehaviour
{
    private int heathBar;
    public GameObject fire;
    public int id;
    float time2;
    bool isFire;
    public GameObject body;
    bool isCheck;
    private float fireRate2 = 1.3f;
    /// <summary>
    /// id 1 fires pattern 2, and any other id fires pattern 3.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(5);
        if (id == 1)
        {
            UbhShowcaseCtrl.instance.ShotUbh(2);
        }
        else
        {
            UbhShowcaseCtrl.instance.ShotUbh(3);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // These shots are hidden on contact, so the wing blocks them.
        if (other.CompareTag("danta") || other.CompareTag("danta2") || other.CompareTag("danta26"))
        {
            ExplosionControl e = GameManager.Instance.explosionE01Pool.New();
            e.SetInfo(other.transform.position);
            other.gameObject.SetActive(false);
        }

        // bullet9 gets an explosion here but stays active, unlike the other tags.
        if (other.CompareTag("bullet9"))
        {
            ExplosionControl e = GameManager.Instance.explosionE01Pool.New();
            e.SetInfo(other.transform.position);
        }

        // The dan5 explosion is placed at the wing rather than at the shot.
        if (other.CompareTag("dan5"))
        {
            ExplosionControl e2 = GameManager.Instance.explosionFix2Pool.New();
            e2.SetInfo(transform.position);
            other.gameObject.SetActive(false);
        }

    }
}
