// Stand-in for the ProgressBar package: ProgressBarBehaviour stores its value (0..100).
using UnityEngine;

namespace ProgressBar
{
	public class ProgressBarBehaviour : MonoBehaviour
	{
		float value;
		public float Value { get { return value; } set { this.value = Mathf.Clamp(value, 0, 100); } }
	}
}
