using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player info panel: name, avatar and the VIP card. Keep it on an active object: SocialController
/// and VipController reach its fields while the panel is closed.
/// </summary>
public class PanelInfo : MonoBehaviour
{
	public static PanelInfo instance;
	public GameObject vipCard;
	public Text namePlayer;
	public Image imgAvatar;

	void Awake()
	{
		instance = this;
		vipCard.SetActive(VipController.instance != null && VipController.instance.GetVip() == 1);
		if (ParaSocial.name_player != string.Empty)
		{
			namePlayer.text = ParaSocial.name_player;
		}
	}
}
