using UnityEngine;
using UnityEngine.UI;

// Upgrade view stat bars of the current plane: at its level and at the next one.
public class IndexPlaneUpdate : MonoBehaviour
{
	public static IndexPlaneUpdate instance;
	public Image[] indexCurrent, indexNext;

	void Awake()
	{
		instance = this;
	}

	public void SetInfoIndex()
	{
		int plane = (int)Constants.currentPlane;
		int level = Constants.GetLevelPlane(plane - 1);
		int next = level < ParaSocial.TIME_UPGRADE.Length ? level + 1 : level;
		for (int i = 0; i < indexCurrent.Length; i++)
		{
			indexCurrent[i].fillAmount = IndexPlane.GetIndex(i, plane, level);
			indexNext[i].fillAmount = IndexPlane.GetIndex(i, plane, next);
		}
	}
}
