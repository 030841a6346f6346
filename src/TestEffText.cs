/*
 * Pooled notification sprite: each enable resets scale and colour, grows it over 0.5 s and starts
 * a 2 s fade, and after 0.8 s cancels the tweens and deactivates it, which returns it to the
 * GameManager pool.
 */
using UnityEngine;

public class TestEffText : MonoBehaviour
{
    public SpriteRenderer spriteRender;
    private WaitForSeconds waitToDie;
    private Color originalColor;

    private void Awake()
    {
        waitToDie = new WaitForSeconds(0.8f);
        originalColor = new Color(1, 1, 1, 1);
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.one / 10;
        // Restoring opaque white is needed because a previous use left the alpha partly faded.
        spriteRender.color = originalColor;
        LeanTween.scale(this.gameObject, Vector3.one, 0.5f);
        LeanTween.alpha(this.gameObject, 0, 2f).setEase(LeanTweenType.easeInOutElastic);
        StartCoroutine(SelfDestroy());
    }

    private void OnDisable()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.NotiPool.Store(this);
        }
    }

    System.Collections.IEnumerator SelfDestroy()
    {
        yield return waitToDie;
        LeanTween.cancel(this.gameObject);
        this.gameObject.SetActive(false);
    }

    public void SetInfo(Sprite newSprite, Vector3 newPosition)
    {
        transform.position = newPosition;
        spriteRender.sprite = newSprite;
    }
}
