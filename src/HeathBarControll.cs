/*
 * Shrinks a sprite bar's width in proportion to health, taking damageAmount off each time Space is
 * pressed.
 */
using UnityEngine;

public class HeathBarControll : MonoBehaviour
{
    public SpriteRenderer healthBar;
    public float health = 40;
    public float damageAmount = 1;
    private Vector3 healthScale;

    void Awake()
    {
        healthScale = healthBar.transform.localScale;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TakeDamage();
        }
    }

    void TakeDamage()
    {
        health = Mathf.Max(health - damageAmount, 0);
        UpdateHealthBar();
    }

    public void UpdateHealthBar()
    {
        // The width is the original x scale times health/100: health 40 gives 0.4 of the original
        // width. The y and z scales are forced to 1.
        healthBar.transform.localScale = new Vector3(healthScale.x * health * 0.01f, 1, 1);
    }
}
