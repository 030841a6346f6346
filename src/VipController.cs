/*
 * Tracks a 30-day VIP status that is persisted through PlayerPrefs and the setting profile. While
 * VIP is active, score and gold multipliers are 2. A self-restarting coroutine lowers the
 * remaining seconds by 60 each minute. On each tick, SetTextTime updates the menu countdown and
 * clears VIP once the time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class VipController : MonoBehaviour
{

	public static VipController instance;
	public int timeVipCurrent;
	WaitForSeconds timeMin;
	public int x2Score = 1;
	public int x2Gold = 1;

	/// <summary>
	/// Thirty days in seconds is 2592000; this value is 10 seconds short of that.
	/// </summary>
	int thirtyDays = 2591990; // 1 thang
	int day;
	int hour;
	int min;

	StringBuilder strBuilder;

	void Start ()
	{
		strBuilder = new StringBuilder ();
		timeMin = new WaitForSeconds (60);
		instance = this;
		DontDestroyOnLoad (this.gameObject);
		if (GetVip () == 1) {
			DateTime timeCurrent = DateTimeUtil.GetCurrentTime ();
			DateTime vipTime = DateTimeUtil.NistTimeToDatetime (PlayerPrefs.GetFloat ("vipTime",0));
			// Elapsed seconds since the stored purchase time; a value of 86400 leaves 2505590
			// remaining.
			int nTimeC = (int)(timeCurrent - vipTime).TotalSeconds;
			if (nTimeC <= this.thirtyDays) {
				timeVipCurrent = this.thirtyDays - nTimeC;
			}
			Debug.Log (timeVipCurrent);
			// Clears the VIP flag by calendar date, separately from the seconds countdown.
			if (timeCurrent.Date >= vipTime.Date.AddDays (30)) {
				SetVip (0);
			}
			x2Score = 2;
			x2Gold = 2;
			CountTimeVip ();
		}
	}

	public void BuyVip ()
	{
		PlayerPrefs.SetFloat ("vipTime", DateTimeUtil.GetNistTimeInMilliseconds ());
		SetVip (1);
		x2Score = 2;
		x2Gold = 2;
		timeVipCurrent = thirtyDays;
		CountTimeVip ();
	}

	public int GetVip ()
	{
		return (int)ProfileManager.settingProfile.vipGalaxy;
	}

	public void SetVip (int value)
	{
		ProfileManager.settingProfile.vipGalaxy.setValue (value);
	}

	public void CountTimeVip ()
	{
		StartCoroutine (WaitTimeVip ());
	}

	IEnumerator WaitTimeVip ()
	{
		SetTextTime ();
		yield return timeMin;
		// Each tick subtracts 60 seconds and starts a new coroutine instead of looping.
		timeVipCurrent -= 60;
		StartCoroutine (WaitTimeVip ());
	}

	public void SetTextTime ()
	{
		{
			day = timeVipCurrent / 86400;
			// Example: 90061 seconds gives 1 day, then 3661 left, so 1 hour, then 61 left, so 1
			// minute.
			hour = (timeVipCurrent - (day) * 86400)/3600;
			min = (timeVipCurrent - (day) * 86400 - (hour)*3600)/60;
			// Under a minute left still shows 1m, so 30 seconds reads "0d : 0h : 1m".
			if (min <= 0) {
				min = 1;
			}
			if (MenuEventListener.instance != null) {
				strBuilder.Length = 0;
				strBuilder.Append (day);
				strBuilder.Append ("d : ");
				strBuilder.Append (hour);
				strBuilder.Append ("h : ");
				strBuilder.Append (min);
				strBuilder.Append ("m");
				MenuEventListener.instance.timeCountVip.text = strBuilder.ToString();
			}
		}
		if (timeVipCurrent <= 0) {
			SetVip (0);
			if (UIItemControl.instance != null) {
				UIItemControl.instance.CheckBuyVip ();
			}
			x2Score = 1;
			x2Gold = 1;
			if (PanelInfo.instance.vipCard != null) {
				PanelInfo.instance.vipCard.SetActive (false);
			}
		}
	}
}
