using System;
using UnityEngine;
using UnityEngine.UI;

// Stat bars (0 attack, 1 defend, 2 energy) of the current plane at its level, as fills of 0..1.
public class IndexPlane : MonoBehaviour
{
	public static IndexPlane instance;
	public Image[] indexCurrent;

	void Awake()
	{
		instance = this;
	}

	public void SetInfoIndex()
	{
		int plane = (int)Constants.currentPlane;
		int level = Constants.GetLevelPlane(plane - 1);
		for (int i = 0; i < indexCurrent.Length; i++)
		{
			indexCurrent[i].fillAmount = GetIndex(i, plane, level);
		}
	}

	// Stat of a 1-based plane at a level, as a share of the 500 maximum FightClick scales to.
	internal static float GetIndex(int stat, int plane, int level)
	{
		return Math.Min(1f, (60 + 25 * plane + 15 * stat + 20 * level) / 500f);
	}
}
