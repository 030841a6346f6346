/*
 * Builds a pool of inactive rocks from random prefabs at start. Every five seconds it activates
 * the first inactive rock at this object's position and rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RockController : MonoBehaviour {
    float moveTime = 5f;
    public GameObject[] rock;
    List<GameObject> rocks;
    int random;
    public int pooledAmount = 10;

    void Start () {
        rocks = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            // Random.Range(0,3) yields index 0, 1 or 2, so the rock array needs at least three
            // entries.
            GameObject clone = Instantiate(rock[Random.Range(0,3)]);
            clone.SetActive(false);
            rocks.Add(clone);
        }
        // The first call comes after moveTime, 5 seconds, and then repeats every 5 seconds.
        InvokeRepeating("RockMove", moveTime, moveTime);
    }

    void RockMove()
    {
        for (int i = 0; i < rocks.Count; i++)
        {
            if (!rocks[i].activeInHierarchy)
            {
                rocks[i].transform.position = this.transform.position;
                rocks[i].transform.rotation = this.transform.rotation;
                rocks[i].SetActive(true);
                // Only one rock is activated per tick; if all pooledAmount rocks are active, the
                // tick spawns nothing.
                break; 
            }
        }
    }
}
