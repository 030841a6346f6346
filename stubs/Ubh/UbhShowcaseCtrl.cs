// Stand-in for Uni Bullet Hell's UbhShowcaseCtrl: holds the shot-pattern slots; ShotUbh(i) activates slot i (its UbhShotCtrl fires), StopUbhShot(i) deactivates it.
using UnityEngine;

public class UbhShowcaseCtrl : MonoBehaviour
{
	public static UbhShowcaseCtrl instance;
	public GameObject[] _GoShotCtrlList;

	void Awake() { instance = this; }

	public void ShotUbh(int index) { _GoShotCtrlList[index].SetActive(true); }

	public void StopUbhShot(int index) { _GoShotCtrlList[index].SetActive(false); }
}
