/*
 * Grants the reward selected by Constants.TypeTabTop when OK is pressed, saves it, refreshes the
 * level-select text and then hides the popup.
 */
using UnityEngine;

public class PopupRewardEnough : MonoBehaviour {
    public void ClickOk()
    {
        RewardedAdsType typeEnough = Constants.TypeTabTop;
        // Each amount comes from SocialController and is saved right after it is added. A type
        // outside these three grants nothing, but the popup still refreshes and closes.
        if (typeEnough == RewardedAdsType.GOLD_ENOUGH)
        {
            Constants.AddCoin(SocialController.instance.goldEnough);
            Constants.SaveCoin();
        }

        if (typeEnough == RewardedAdsType.CRYSTAL_ENOUGH)
        {
            Constants.AddCrystal(SocialController.instance.crystalEnough);
            Constants.SaveCrystal();
        }

        if (typeEnough == RewardedAdsType.ENERGY_ENOUGH)
        {
            Constants.AddEnergy(SocialController.instance.energyEnough);
            Constants.SaveEnergy();
        }

        // The null check lets this popup close without error when no SelectLevelControl instance
        // has been set.
        if (SelectLevelControl.instance != null)
        {
            SelectLevelControl.instance.UpdateText();
        }

        this.gameObject.SetActive(false);
    }
}
