using UnityEngine;

// Item upgrade panel; isClick is true while an upgrade action runs, so Back keeps the panel open.
public class UIUpgradeItem : MonoBehaviour
{
	public static UIUpgradeItem instance;
	public bool isClick;

	void Awake()
	{
		instance = this;
	}
}
