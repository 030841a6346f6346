/*
 * Shows a pooled effect at a given position and hides it one second after each enable: SetInfo
 * moves it, then activating it starts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCollisEffect : MonoBehaviour
{
    WaitForSeconds waitToDie;

    private void Awake()
    {
        // Built once here so every enable reuses the same one-second wait.
        waitToDie = new WaitForSeconds(1);
    }
    private void OnEnable()
    {
        StartCoroutine(SelfDestroy());
    }
    IEnumerator SelfDestroy()
    {
        yield return waitToDie;
        gameObject.SetActive(false);
    }
    public void SetInfo(Vector3 pos)
    {
        transform.position = pos;
        gameObject.SetActive(true);
    }
}
