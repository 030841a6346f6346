// Stand-in for Uni Bullet Hell's shot controller on a shot-pattern slot: while the slot is active it fires a bullet
// straight down from the slot's position every interval; spent bullets (deactivated, or their collider turned off, by what
// they met) are reused.
using System.Collections.Generic;
using UnityEngine;

public class UbhShotCtrl : MonoBehaviour
{
	public GameObject bullet;
	public float interval = 0.5f, speed = 5f;
	readonly List<GameObject> pool = new List<GameObject>();
	float next;

	void OnEnable() { next = Time.time; }

	void Update()
	{
		if (Time.time < next) return;
		next = Time.time + interval;
		GameObject shot = pool.Find(b => !b.activeSelf || !b.GetComponent<Collider2D>().enabled);
		if (shot == null) pool.Add(shot = Instantiate(bullet));
		shot.transform.position = transform.position;
		shot.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -speed);
		shot.GetComponent<Collider2D>().enabled = true;
		shot.SetActive(true);
	}
}
