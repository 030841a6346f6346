/*
 * SetInfo picks the sprite for the bonus type and shows the count, except that an aircraft reward
 * shows a fixed name instead of a number; the item then activates itself so it can be reused from
 * a hidden state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one reward as an icon plus a label.
/// </summary>
public class RewardItem : MonoBehaviour {
	public Image icon;
	public Text num;
	public Sprite goldIcon;
	public Sprite crystalIcon;
	public Sprite missleIcon;
	public Sprite shieldIcon;
	public Sprite supportIcon;
	public Sprite energyIcon;
	public Sprite aircraftIcon;

	public void SetInfo(BonusItemType type, int count)
	{
		// A type without a case keeps the sprite left from the previous call.
		switch (type) {
		case BonusItemType.gold:
			icon.sprite = goldIcon;
			break;
		case BonusItemType.crystal:
			icon.sprite = crystalIcon;
			break;
		case BonusItemType.missle:
			icon.sprite = missleIcon;
			break;
		case BonusItemType.shield:
			icon.sprite = shieldIcon;
			break;
		case BonusItemType.support:
			icon.sprite = supportIcon;
			break;
		case BonusItemType.energy:
			icon.sprite = energyIcon;
			break;
		case BonusItemType.aircraft:
			icon.sprite = aircraftIcon;
			break;
		}
		if (type == BonusItemType.aircraft) {
			num.text = "Evil Wings";
		}
		else {
			num.text = count.ToString();
		}
		gameObject.SetActive(true);
	}
}
