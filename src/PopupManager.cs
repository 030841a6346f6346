using UnityEngine;

/// <summary>
/// Holds the menu's shared message popup; isHideUpgradeItem records that the info canvas was hidden for it.
/// </summary>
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
