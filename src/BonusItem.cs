/*
 * Holds serializable reward data and a small UI element that shows one reward. BonusItemTemplate
 * pairs a day number with an array of BonusOption choices, and each option holds a count per
 * reward kind. BonusMiniItem picks the sprite that matches a BonusItemType and writes the count
 * into its text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BonusItemTemplate
{
    public int day;
    public BonusOption[] options;
}

[System.Serializable]
public class BonusOption
{
    public int gold;
    public int crystal;
    public int shield;
    public int missle;
    public int support;
    public int energy;
    public int aircraft;
}

public class BonusMiniItem : MonoBehaviour
{
    public Image icon;
    public Text num;
    public Sprite goldIcon;
    public Sprite crystalIcon;
    public Sprite missleIcon;
    public Sprite shieldIcon;
    public Sprite supportIcon;
    public Sprite energyIcon;
    public Sprite aircraftIcon;

    /// <summary>
    /// A type with no matching case leaves the previous sprite in place, but the count is still
    /// written.
    /// </summary>
    public void SetInfo(BonusItemType type, int count)
    {
        switch (type)
        {
            case BonusItemType.gold:
                icon.sprite = goldIcon;
                break;
            case BonusItemType.crystal:
                icon.sprite = crystalIcon;
                break;
            case BonusItemType.energy:
                icon.sprite = energyIcon;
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
            case BonusItemType.aircraft:
                icon.sprite = aircraftIcon;
                break;
        }
        num.text = count.ToString();
    }
}
