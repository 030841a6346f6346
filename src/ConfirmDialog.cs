/*
 * Shows a confirmation panel that lists the nonzero rewards of one BonusOption. A caller passes
 * the option to SetInfo, which stores it and activates the object, and Unity's OnEnable then fills
 * the slots of itemList in a fixed order.
 */
using UnityEngine;

public class ConfirmDialog : MonoBehaviour
{
    public RewardItem [] itemList;
    [HideInInspector]
    public  BonusOption bonusTemplate;

    void OnEnable()
    {
        // pos is the next free slot. Counts of zero or below are skipped, so gold 100 and energy 5
        // fill slots 0 and 1.
        int pos = 0;
        if (bonusTemplate.gold>0)
        {
            itemList[pos].SetInfo(BonusItemType.gold, bonusTemplate.gold);
            pos++;
        }
        if (bonusTemplate.crystal > 0)
        {
            itemList[pos].SetInfo(BonusItemType.crystal, bonusTemplate.crystal);
            pos++;
        }
        if (bonusTemplate.missle > 0)
        {
            itemList[pos].SetInfo(BonusItemType.missle, bonusTemplate.missle);
            pos++;
        }
        if (bonusTemplate.support > 0)
        {
            itemList[pos].SetInfo(BonusItemType.support, bonusTemplate.support);
            pos++;
        }
        if (bonusTemplate.shield > 0)
        {
            itemList[pos].SetInfo(BonusItemType.shield, bonusTemplate.shield);
            pos++;
        }
        if (bonusTemplate.energy > 0)
        {
            itemList[pos].SetInfo(BonusItemType.energy, bonusTemplate.energy);
            pos++;
        }
        if (bonusTemplate.aircraft > 0)
        {
            itemList[pos].SetInfo(BonusItemType.aircraft, bonusTemplate.aircraft);
            pos++;
        }

        // Hides the unused trailing slots; a filled slot shows itself again in SetInfo.
        if (pos < itemList.Length)
        {
            for (int i = pos; i < itemList.Length; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetInfo(BonusOption bonus)
    {
        // This is stored before activation so that OnEnable reads it. If the object is already
        // active, OnEnable does not run again.
        bonusTemplate = bonus;
        gameObject.SetActive(true);
    }
}
