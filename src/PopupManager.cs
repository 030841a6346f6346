using UnityEngine;

// The menu's shared popup; isHideUpgradeItem: the info canvas was hidden for it.
public class PopupManager : MonoBehaviour
{
	public static PopupManager instance;
	public GameObject popup;
	public bool isHideUpgradeItem;

	void Awake()
	{
		instance = this;
	}
}
