using System.Collections;
using UnityEngine;

// On the social loading panel: closes the panel if no answer comes within timeOut seconds.
public class LoadingSocial : MonoBehaviour
{
	public static LoadingSocial instance;
	public float timeOut = 20f;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		StartCoroutine(WaitTimeOut());
	}

	IEnumerator WaitTimeOut()
	{
		yield return new WaitForSeconds(timeOut);
		gameObject.SetActive(false);
	}

	public void StopCoroutine()
	{
		StopAllCoroutines();
	}
}
