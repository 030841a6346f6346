using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class WarningControl : MonoBehaviour {

	[SpineAnimation]
	public string Anim1;
	[SpineAnimation]
	public string Anim2;

	SkeletonAnimation skeletonAnim;

	// Use this for initialization
	void Start () {
		// Plays Anim1 for one second, then loops Anim2 for 1.5 seconds before deactivating this
		// object.
		skeletonAnim = GetComponent<SkeletonAnimation> ();
		skeletonAnim.AnimationName = Anim1;
		StartCoroutine (ChangeAnim ());
	}

	IEnumerator ChangeAnim()
	{
		yield return new WaitForSeconds (1f);
		skeletonAnim.loop = true;
		skeletonAnim.AnimationName = Anim2;
		yield return new WaitForSeconds (1.5f);
		this.gameObject.SetActive (false);
	}
}
