using UnityEngine;
using UnityEngine.UI;

// One friend row of the random-invite list.
public class ItemInviteRandom : MonoBehaviour
{
	public Toggle btToggle;
	public new Text name;
	public Image avatar;
}
