/*
 * StartUpgrade records the current plane as the one upgrading, zeroes ParaSocial's counter and
 * sets SocialController.isStartTime; LevelUp ends the upgrade by raising that plane's level,
 * clearing the upgrading plane and refreshing the menu. The upgrading plane is stored 1-based with
 * 0 for none, while plane levels are indexed from 0, hence plane - 1. SetAnimationMain runs after
 * each change, so the upgrade button and both wait groups follow the stored state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Upgrade view: starts the timed upgrade SocialController counts down; skip by video.
public class UIUpgradeControl : MonoBehaviour
{
	public static UIUpgradeControl instance;
	public Text txtTimeUpgrade;
	public GameObject groupWaitUpgrade;
	public Button btnUpgrade, btnSkip, btnSkipVideo;

	void Awake()
	{
		instance = this;
		btnUpgrade.onClick.AddListener(StartUpgrade);
		btnSkip.onClick.AddListener(() => MenuEventListener.instance.panelSkipTime.SetActive(true));
		btnSkipVideo.onClick.AddListener(SkipVideo);
	}

	// Shows the current plane (MenuEventListener.mainUpdate), and the wait group while it upgrades.
	public void SetAnimationMain()
	{
		int plane = (int)Constants.currentPlane;
		GameObject[] mainUpdate = MenuEventListener.instance.mainUpdate;
		for (int i = 0; i < mainUpdate.Length; i++)
		{
			// Only the current plane's object is shown; plane 2 shows mainUpdate[1].
			mainUpdate[i].SetActive(i == plane - 1);
		}
		bool isWait = Constants.GetPlaneUpgrading() == plane;
		groupWaitUpgrade.SetActive(isWait);
		MenuEventListener.instance.groupWaitUpgrade.SetActive(isWait);
		// The button hides at the top level: once a plane's level reaches TIME_UPGRADE's length,
		// there is no further step.
		btnUpgrade.gameObject.SetActive(!isWait && Constants.GetLevelPlane(plane - 1) < ParaSocial.TIME_UPGRADE.Length);
	}

	void StartUpgrade()
	{
		// Only one plane can upgrade at a time.
		if (Constants.GetPlaneUpgrading() != 0)
		{
			return;
		}
		Constants.SetPlaneUpgrading((int)Constants.currentPlane);
		ParaSocial.timeCountUpgrade = 0;
		SocialController.instance.isStartTime = true;
		Constants.upgradeShipToday++;
		if (DailyMissionController.instance != null)
		{
			DailyMissionController.instance.UpdateMissionProgress();
			DailyMissionController.instance.UpdateNotification();
		}
		SetAnimationMain();
	}

	void SkipVideo()
	{
		Constants.TypeTabTop = RewardedAdsType.SKIP_UPGRADE;
		Singleton<GoogleMobileAdsDemoScript>.Instance.ShowRewardBasedVideo();
	}

	// After the skip video: the upgrade ends at once.
	public void UpgradeSuccessful()
	{
		if (Constants.GetPlaneUpgrading() != 0)
		{
			LevelUp(Constants.GetPlaneUpgrading());
		}
	}

	// The timer ended with the wait group open: level up, effect hidden 3 s later.
	public IEnumerator ChangeUgrade()
	{
		LevelUp(Constants.GetPlaneUpgrading());
		yield return new WaitForSeconds(3f);
		MenuEventListener.instance.upgradeExplosion.SetActive(false);
	}

	void LevelUp(int plane)
	{
		// Read before the upgrading state is cleared below.
		string name = Constants.GetNamePlaneUpgrade();
		Constants.SetLevelPlane(plane - 1, Constants.GetLevelPlane(plane - 1) + 1);
		Constants.SetPlaneUpgrading(0);
		ParaSocial.timeCountUpgrade = 0;
		MenuEventListener.instance.upgradeExplosion.SetActive(true);
		MenuEventListener.instance.panelSkipTime.SetActive(false);
		MenuEventListener.instance.CheckActive();
		IndexPlaneUpdate.instance.SetInfoIndex();
		SetAnimationMain();
		DialogSocial.instance.ShowDialog("'" + name + "' upgrade complete!");
	}
}
