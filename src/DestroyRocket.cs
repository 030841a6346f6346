using System.Collections;
using UnityEngine;

public class DestroyRocket : MonoBehaviour
{
	public float timeDes;

	private WaitForSeconds timeWait;

	private void Start()
	{
		timeWait = new WaitForSeconds(timeDes);
		// timeWait is created in Start, which runs after the first OnEnable. That first OnEnable
		// yields on null and resumes after a single frame.
		StartCoroutine(WaitHide());
	}

	private void OnEnable()
	{
		StartCoroutine(WaitHide());
	}

	private IEnumerator WaitHide()
	{
		yield return timeWait;
		// Spawns a pooled explosion at the rocket's position before hiding it.
		ExplosionControl explosionControl = GameManager.Instance.explosionFix1Pool.New();
		explosionControl.SetInfo(base.transform.position);
		base.gameObject.SetActive(value: false);
	}
}
