/*
 * Pooled floating score label. SetInfo stores a score and position and activates the object. On
 * enable, it shows the text and rises 0.5 units; after 0.8 seconds it deactivates itself, which
 * returns it to GameManager's scoreAddedPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowScoreText : MonoBehaviour
{
    [HideInInspector] public int _score;
    public TextMesh scoreText;
    private WaitForSeconds waitToDie;
    private Vector3 newPos;

    void Awake()
    {
        // Cached so every activation reuses one wait object.
        waitToDie = new WaitForSeconds(0.8f);
        newPos = transform.position;
    }

    void OnEnable()
    {
        scoreText.text = _score.ToString();
        transform.position = newPos;
        LeanTween.moveY(gameObject, transform.position.y + 0.5f, 1f);
        StartCoroutine(SelfDestroy());
    }

    void OnDisable()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.scoreAddedPool.Store(this);
        }
    }

    IEnumerator SelfDestroy()
    {
        yield return waitToDie;
        // The tween lasts 1 second but the label hides after 0.8, so the move is cancelled before
        // the object goes back to the pool.
        LeanTween.cancel(gameObject);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fields are set before SetActive because OnEnable reads them; if the object is already
    /// active, OnEnable does not run again.
    /// </summary>
    public void SetInfo(int newScore, Vector3 newPosition)
    {
        _score = newScore;
        newPos = newPosition;
        gameObject.SetActive(true);
    }
}
