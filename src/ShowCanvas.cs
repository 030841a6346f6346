/*
 * Refreshes menu UI each time this canvas is enabled: it hides the 10% reduction element, shows
 * the spin wheel if the flag allows, rechecks item content, updates plane index info and shows the
 * banner ad.
 */
using UnityEngine;

public class ShowCanvas : MonoBehaviour {
    private void OnEnable() {
        // Each of these steps is skipped when its singleton is not yet set.
        if (UIListItem.instance != null) {
            UIListItem.instance.reduce10Percent.SetActive(value: false);
        }
        if (Constants.isShowSpinWheel && MenuEventListener.instance != null) {
            MenuEventListener.instance.spinWheel.gameObject.SetActive(value: true);
        }

		if (MenuEventListener.instance != null)
		{
			MenuEventListener.instance.CheckItemContent();
		}
		if (IndexPlane.instance != null) {
            IndexPlane.instance.SetInfoIndex();
        }
        AdmobController.instance.ShowBanner();
    }
}
