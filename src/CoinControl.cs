/*
 * Whenever inside is true, tweens this object toward the "Player" object over two seconds, then
 * clears the flag.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour
{
	private Vector3 distance;

	private bool inside;

	private void FixedUpdate()
	{
		if (inside)
		{
			iTween.MoveTo(base.gameObject, GameObject.Find("Player").transform.position, 2f);
			inside = false;
		}
	}
}
