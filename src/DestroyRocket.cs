/*
 * Each time it is enabled, waits timeDes seconds. It then places a pooled explosion at its own
 * position and deactivates itself.
 */
using System.Collections;
using UnityEngine;

public class DestroyRocket : MonoBehaviour
{
	public float timeDes;

	private WaitForSeconds timeWait;

	private void Awake()
	{
		// The wait is built once here, so changing timeDes later has no effect.
		timeWait = new WaitForSeconds(timeDes);
	}

	private void OnEnable()
	{
		StartCoroutine(WaitHide());
	}

	private IEnumerator WaitHide()
	{
		yield return timeWait;
		ExplosionControl explosionControl = GameManager.Instance.explosionFix1Pool.New();
		explosionControl.SetInfo(base.transform.position);
		base.gameObject.SetActive(value: false);
	}
}
