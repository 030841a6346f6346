/*
 * Moves a rock diagonally from one side of the view and hides it after ten seconds, so the
 * RockController pool can reuse it.
 */
using UnityEngine;

public class Rock : MonoBehaviour {
    int random;

	void Start () {
        // With int bounds, Random.Range excludes the maximum, so random is 0 or 1.
        random = Random.Range(0, 2);
        if(random == 1)
        {
            // A value of 1 starts the rock at x = -3.5 and Update moves it right; 0 starts it at
            // 3.5 and moves it left. Start runs only on the first activation, so a reused rock
            // keeps this side and the position RockController gives it.
            this.transform.position = new Vector3(-3.5f, Random.Range(-3f, 3.4f), 0);
        }
        else
        {
            this.transform.position = new Vector3( 3.5f, Random.Range(-3f, 3.4f), 0);
        }
    }

    void OnEnable()
    {
        // Armed again on every activation. OnDisable cancels it, so a pending call can't hide a
        // rock after it has been reused.
        Invoke("DestroyObject", 10f);
    }

    void DestroyObject()
    {
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void Update()
    {
        // Each step is a fixed amount per frame, not scaled by Time.deltaTime, and no step is
        // taken while Constants.isGamePaused is set.
        if (!Constants.isGamePaused)
        {
            if (random == 1)
            {
                this.transform.position = this.transform.position + new Vector3(0.02f, -0.01f, 0);
            }
            else
            {
                this.transform.position = this.transform.position + new Vector3(-0.02f, -0.01f, 0);
            }
        }
    }
}
