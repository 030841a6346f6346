/*
 * SetInfo gives a pooled item its look and tag by kind. Update moves it down and deactivates it
 * below -6, and a pickup by the player deactivates it too. OnDisable returns it to the pool.
 */
using UnityEngine;

// Pooled power-up dropped by a sub-boss; drifts down until taken or off screen.
public class Itemcontroller : MonoBehaviour
{
	public ItemType[] items;
	public float speed = 1f;

	public void SetInfo(int kind, Vector3 newPos)
	{
		// The tag set here decides the pickup effect.
		gameObject.tag = items[kind].tag;
		GetComponent<SpriteRenderer>().sprite = items[kind].sprite;
		transform.position = newPos;
		gameObject.SetActive(true);
	}

	void Update()
	{
		transform.position += Vector3.down * speed * Time.deltaTime;
		if (transform.position.y < -6f)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(ListTag.TAG_PLAYER))
		{
			if (gameObject.CompareTag(ListTag.TAG_ITEMCRYSTAL))
			{
				Constants.currentCrystal.Value++;
			}
			gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.itemPool.Store(this);
		}
	}
}
