/*
 * Runs a pooled explosion effect. SetInfo places and activates it, OnEnable starts a two-second
 * timer that deactivates it, and OnDisable hands it back to the GameManager pool that matches
 * type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionControl : MonoBehaviour
{
    public ExplosionType type;
    WaitForSeconds waitToDie;
    private Vector3 originalPos;

    void Awake()
    {
        // The wait object is built once and reused on every activation.
        waitToDie = new WaitForSeconds(2f);
    }

    void OnEnable()
    {
        StartCoroutine(SelfDestroy());
        originalPos = transform.position;
    }

    IEnumerator SelfDestroy()
    {
        yield return waitToDie;
        gameObject.SetActive(false);
    }

    public void SetInfo(Vector3 newPos)
    {
        transform.position = newPos;
        gameObject.SetActive(true);
    }

    void OnDisable()
    {
        // With no GameManager instance, or a type that has no case, the object is not stored in
        // any pool.
        if(GameManager.Instance != null)
        {
            switch (type)
        {
            case ExplosionType.ExplosionE01:
                GameManager.Instance.explosionE01Pool.Store(this);
                break;
            case ExplosionType.ExplosionFix1:
                GameManager.Instance.explosionFix1Pool.Store(this);
                break;
            case ExplosionType.ExplosionFix2:
                GameManager.Instance.explosionFix2Pool.Store(this);
                break;
            case ExplosionType.ExplosionBoss:
                GameManager.Instance.explosionBossPool.Store(this);
                break;
            default:
                break;
        }
        }
    }
}
