using UnityEngine;

// Shop items: the VIP and remove-ads offers are hidden once owned; GetDefault closes the item popup.
public class UIItemControl : MonoBehaviour
{
	public static UIItemControl instance;
	public GameObject popupItem;
	public GameObject btnBuyVip, btnRemoveAds;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		CheckBuyVip();
		CheckRemoveAds();
	}

	public void GetDefault()
	{
		popupItem.SetActive(false);
		MenuEventListener.instance.isShowPopupItem = false;
	}

	public void CheckBuyVip()
	{
		btnBuyVip.SetActive(VipController.instance.GetVip() == 0);
	}

	public void CheckRemoveAds()
	{
		btnRemoveAds.SetActive(!AdmobController.instance.isAdsPurchased);
	}
}
