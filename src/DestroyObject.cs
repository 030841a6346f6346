/*
 * Deactivates the object, without destroying it, timeDes seconds after it starts and after each
 * enable.
 */
using System.Collections;
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
	public float timeDes;

	private void Start()
	{
		StartCoroutine(WaitHide());
	}

	private void OnEnable()
	{
		StartCoroutine(WaitHide());
	}

	private IEnumerator WaitHide()
	{
		yield return new WaitForSeconds(timeDes);
		base.gameObject.SetActive(value: false);
	}
}
