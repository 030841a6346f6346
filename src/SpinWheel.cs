/*
 * Runs the menu's lucky wheel. Spin spends a turn from Constants.countSpin, picks a random sector
 * and starts Spinning, which eases the wheel through five turns plus that sector's angle, then
 * adds and saves the sector's gold, crystals or energy and shows a dialog. With no turn left, Spin
 * opens the confirm popup, whose video button sets the rewarded-ad type to SPIN before showing the
 * ad. isSpinning, mirrored in MenuEventListener.isClick, blocks repeat spins and SpinCancel while
 * the wheel turns.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Lucky wheel: a spin pays a random sector; with no spin left, a video gives one.
public class SpinWheel : MonoBehaviour
{
	public static SpinWheel instance;
	public Transform wheel;
	public Button btnSpin, btnVideoSpin;
	// Sector rewards, clockwise: type 0 gold, 1 crystal, 2 energy.
	static readonly int[] REWARD_TYPE = { 0, 1, 2, 0, 1, 2, 0, 1 };
	/// <summary>
	/// REWARD, REWARD_TYPE and the wheel's sectors share one index, and REWARD.Length sets each
	/// sector's angle: 45 degrees for the 8 sectors here.
	/// </summary>
	static readonly int[] REWARD = { 100, 2, 5, 300, 5, 10, 500, 10 };
	static readonly string[] REWARD_NAME = { "gold", "crystals", "energies" };
	const float SPIN_TIME = 3f;
	bool isSpinning;

	void Awake()
	{
		instance = this;
		btnSpin.onClick.AddListener(Spin);
		btnVideoSpin.onClick.AddListener(VideoSpin);
		UpdateText();
	}

	public void UpdateText()
	{
		MenuEventListener.instance.txtTurn.text = (Constants.countSpin == -1 ? 1 : Constants.countSpin).ToString();
	}

	void Spin()
	{
		if (isSpinning)
		{
			return;
		}
		if (Constants.countSpin == 0)
		{
			MenuEventListener.instance.popupConfirmSpin.SetActive(true);
			return;
		}
		// -1 is the free spin with the timer off; using it starts the timer.
		Constants.countSpin = Constants.countSpin == -1 ? 0 : Constants.countSpin - 1;
		Constants.SetCountSpin(Constants.countSpin);
		UpdateText();
		MenuEventListener.instance.UpdateTextSpin();
		StartCoroutine(Spinning(UnityEngine.Random.Range(0, REWARD.Length)));
	}

	void VideoSpin()
	{
		MenuEventListener.instance.popupConfirmSpin.SetActive(false);
		Constants.TypeTabTop = RewardedAdsType.SPIN;
		Singleton<GoogleMobileAdsDemoScript>.Instance.ShowRewardBasedVideo();
	}

	IEnumerator Spinning(int sector)
	{
		isSpinning = true;
		MenuEventListener.instance.isClick = true;
		// Example: sector 3 gives 1800 + 45 × 3 = 1935 degrees, so the wheel stops 135 degrees
		// round, clockwise because the angle is negated below.
		float end = 360f * 5 + 360f / REWARD.Length * sector;
		float time = 0;
		while (time < SPIN_TIME)
		{
			time += Time.deltaTime;
			float t = Math.Min(1f, time / SPIN_TIME);
			// Ease-out 1 - (1 - t)²: fast at the start and slowing to a stop; t is clamped to 1,
			// so the last frame lands exactly on end.
			wheel.rotation = Quaternion.Euler(0, 0, -end * (1 - (1 - t) * (1 - t)));
			yield return null;
		}
		int amount = REWARD[sector];
		switch (REWARD_TYPE[sector])
		{
			case 0:
				Constants.AddCoin(amount);
				Constants.SaveCoin();
				break;
			case 1:
				Constants.AddCrystal(amount);
				Constants.SaveCrystal();
				break;
			default:
				Constants.AddEnergy(amount);
				Constants.SaveEnergy();
				break;
		}
		MenuEventListener.instance.UpdateText();
		DialogSocial.instance.ShowDialog("You received " + amount + " " + REWARD_NAME[REWARD_TYPE[sector]] + "!");
		isSpinning = false;
		MenuEventListener.instance.isClick = false;
	}

	// Closes the wheel and returns to the main view, unless it is turning.
	public void SpinCancel()
	{
		if (isSpinning)
		{
			return;
		}
		MenuEventListener menu = MenuEventListener.instance;
		menu.panelTurn.SetActive(false);
		menu.spinWheelObject.SetActive(false);
		menu.LastCanvas.SetActive(true);
		menu.showCanvas.SetActive(true);
		menu.luckyWheel.SetActive(false);
		menu.itemShop.gameObject.SetActive(true);
		menu.isShowSpin = false;
	}
}
