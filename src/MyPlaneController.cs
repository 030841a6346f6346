/*
 * Awake copies level, attack and energy from Constants. Each unpaused frame, the ship follows a
 * held pointer and fires bullets and rockets on their own timers. Every frame it moves all active
 * shots upward. Hits lower energy and set Constants.lose at zero, which GamePlayEventListener
 * answers.
 */
using System.Collections.Generic;
using UnityEngine;

// The player's ship: stats from the menu's fight setup, follows the held pointer within the boundary, auto-fire of gun and rockets, hits taken.
public class MyPlaneController : MonoBehaviour
{
	public static MyPlaneController instance;
	public int level;
	public int att;
	public int energy;
	public bool isFire;
	public bool fireRocket;
	public Collider2D colliderPlayer;
	public Boundary boundary;
	public GameObject bullet, rocket;
	public float fireRate = 0.15f, rocketRate = 1f, speed = 8f;
	public int hitDamage = 10;
	private float nextFire, nextRocket;
	private readonly List<GameObject> shots = new List<GameObject>();

	void Awake()
	{
		instance = this;
		level = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
		att = Constants.attackPlane.Value;
		energy = Constants.energyPlane.Value;
	}

	void Update()
	{
		if (!Constants.isGamePaused)
		{
			if (Input.GetMouseButton(0))
			{
				Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				boundary.ClampAxis();
				transform.position = new Vector3(Mathf.Clamp(pointer.x, boundary.xMin, boundary.xMax), Mathf.Clamp(pointer.y, boundary.yMin, boundary.yMax), transform.position.z);
			}
			if (isFire && Time.time >= nextFire)
			{
				// The next shot waits fireRate: a shot fired at 2.00 is followed no sooner than
				// 2.15.
				nextFire = Time.time + fireRate;
				Shoot(bullet);
			}
			if (fireRocket && Time.time >= nextRocket)
			{
				nextRocket = Time.time + rocketRate;
				Shoot(rocket);
			}
		}
		// This loop runs whether or not the game is paused.
		foreach (GameObject shot in shots)
		{
			if (shot.activeSelf)
			{
				shot.transform.position += Vector3.up * speed * Time.deltaTime;
			}
		}
	}

	// Reuses a spent shot of the same kind, else clones the prefab.
	void Shoot(GameObject prefab)
	{
		// Matching by tag keeps bullets and rockets apart, which relies on the two prefabs having
		// different tags.
		GameObject shot = shots.Find(s => !s.activeSelf && s.tag == prefab.tag);
		if (shot == null)
		{
			shot = Instantiate(prefab);
			shots.Add(shot);
		}
		shot.transform.position = transform.position;
		shot.SetActive(true);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(ListTag.TAG_DANDICH) || other.CompareTag(ListTag.TAG_DANDICH2) || other.CompareTag(ListTag.TAG_DANDICH3) || other.CompareTag(ListTag.TAG_ENEMY))
		{
			energy -= hitDamage;
			Constants.shakeDuration = 0.3f;
			// Enemy shots vanish on contact, but an enemy body stays.
			if (!other.CompareTag(ListTag.TAG_ENEMY))
			{
				other.gameObject.SetActive(false);
			}
			// Energy 10 with hitDamage 10 reaches 0 and sets lose.
			if (energy <= 0)
			{
				Constants.lose = true;
			}
		}
	}
}
