/*
 * Copies the target's position every frame, and does nothing while target is null.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
	public Transform target;

	private void Update()
	{
		if (target != null)
		{
			base.transform.position = target.position;
		}
	}
}
