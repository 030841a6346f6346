using UnityEngine;

/// <summary>
/// Shakes while Constants.shakeDuration is above zero, treating it as a timer shared with whoever starts
/// the shake.
/// </summary>
public class CameraShake : MonoBehaviour {

	public Transform camTransform;

	public float shakeAmount;
	public float decreaseFactor;

	Vector3 originalPos;
	void Awake()
	{
		if(camTransform == null) {
			camTransform = GetComponent (typeof(Transform)) as Transform;
		}
	}

	void OnEnable () {
		// Rest position is captured on enable, so moving the camera while this is enabled is
		// undone by the reset.
		originalPos = camTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(Constants.shakeDuration > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// Larger decreaseFactor ends the shake sooner: shakeDuration 0.5 with factor 1 lasts about
			// half a second.
			Constants.shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else {
			Constants.shakeDuration = 0;
			camTransform.localPosition = originalPos;
		}
	}
}
