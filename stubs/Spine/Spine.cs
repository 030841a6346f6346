// Stand-in for Spine's Unity runtime (Spine.Unity): skeleton components that store the animation they are told to play.
using System;
using UnityEngine;

namespace Spine.Unity
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimation : Attribute { public SpineAnimation(string startsWith = "", string dataField = "") { } }

	public class SkeletonAnimation : MonoBehaviour
	{
		public string AnimationName { get; set; }
		public bool loop;
	}

	public class SkeletonAnimator : MonoBehaviour { }
}
