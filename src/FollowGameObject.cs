/*
 * Slides this object sideways each LateUpdate so the target moves toward the camera's horizontal
 * viewport center, smoothing the motion, clamping x, and keeping y and z from Start.
 */
using UnityEngine;

public class FollowGameObject : MonoBehaviour
{

	public Transform targetObj;
	public float offset2Target;
	public Camera camera;

	private Vector3 vec;
	private Vector3 newPos;
	private Vector3 screenPos;
	private bool isMoved;

	void Start () {
		offset2Target = 1f;
		isMoved = false;
		newPos = transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		
		screenPos = camera.WorldToViewportPoint (targetObj.position);
		// Vector from the viewport-center point, taken at the target's height and depth, to the
		// target; its x is the sideways shift still needed.
		Vector3 addedDistanceFromPlayer = targetObj.position - camera.ViewportToWorldPoint(new Vector3 (0.5f, screenPos.y, screenPos.z));
		newPos.x = transform.position.x + addedDistanceFromPlayer.x;
		newPos.x = Mathf.Clamp(newPos.x, -0.9f, 0.9f);
		transform.position = Vector3.SmoothDamp(transform.position,newPos,ref vec,0.15f);
	}
}
