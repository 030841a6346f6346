/*
 * Picks one of four Spine animations once, at Start, from the player plane's level: up to 2, 3–4,
 * 5–6, and above 6. It needs MyPlaneController.instance to exist by then.
 */
using Spine.Unity;
using UnityEngine;

public class FourLevelAnimCharacter : MonoBehaviour
{
	[SpineAnimation("", "")]
	[SerializeField]
	private string anim1;

	[SpineAnimation("", "")]
	[SerializeField]
	private string anim2;

	[SpineAnimation("", "")]
	[SerializeField]
	private string anim3;

	[SerializeField]
	[SpineAnimation("", "")]
	private string anim4;

	private SkeletonAnimation skeleton;

	private void Awake()
	{
		skeleton = GetComponent<SkeletonAnimation>();
	}

	private void Start()
	{
		// Level 5 fails the first two checks and selects anim3, while level 7 falls through to
		// anim4.
		if (MyPlaneController.instance.level <= 2)
		{
			skeleton.AnimationName = anim1;
		}
		else if (MyPlaneController.instance.level <= 4)
		{
			skeleton.AnimationName = anim2;
		}
		else if (MyPlaneController.instance.level <= 6)
		{
			skeleton.AnimationName = anim3;
		}
		else
		{
			skeleton.AnimationName = anim4;
		}
	}

	private void Update()
	{
	}
}
