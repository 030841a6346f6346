using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend row of the random-invite list.
/// </summary>
public class ItemInviteRandom : MonoBehaviour
{
	public Toggle btToggle;
	public new Text name;
	public Image avatar;
}
