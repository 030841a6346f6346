using UnityEngine;
using UnityEngine.UI;

// Player info panel: name, avatar and VIP card; its object stays active while closed.
public class PanelInfo : MonoBehaviour
{
	public static PanelInfo instance;
	public GameObject vipCard;
	public Text namePlayer;
	public Image imgAvatar;

	void Awake()
	{
		instance = this;
		if (ParaSocial.name_player != string.Empty)
		{
			namePlayer.text = ParaSocial.name_player;
		}
	}

	void Start()
	{
		vipCard.SetActive(VipController.instance.GetVip() == 1);
	}
}
