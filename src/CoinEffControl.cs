/*
 * SetInfo places and activates the coin, which starts Fly: half a second out to a random point up
 * to 1 unit away on each axis, then half a second toward the plane. One coin is then counted and
 * the object deactivated; OnDisable cancels its tweens and stores it back in goldPool.
 */
using System.Collections;
using UnityEngine;

// Pooled coin: bursts out, flies to the player and counts toward the run's coins.
public class CoinEffControl : MonoBehaviour
{
	private WaitForSeconds waitFly = new WaitForSeconds(0.5f);

	public void SetInfo(Vector3 newPos)
	{
		transform.position = newPos;
		gameObject.SetActive(true);
	}

	void OnEnable()
	{
		StartCoroutine(Fly());
	}

	IEnumerator Fly()
	{
		LeanTween.move(gameObject, transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f), 0.5f);
		yield return waitFly;
		// The plane's position is read once, here, so the coin does not follow the plane if it
		// moves.
		LeanTween.move(gameObject, MyPlaneController.instance.transform.position, 0.5f);
		yield return waitFly;
		Constants.currentCoin.Value++;
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		LeanTween.cancel(gameObject);
		if (GameManager.Instance != null)
		{
			GameManager.Instance.goldPool.Store(this);
		}
	}
}
