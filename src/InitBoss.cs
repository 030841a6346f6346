/*
 * Spawns one randomly picked sub-boss prefab at this object's position whenever isSpawned turns
 * false, then sets it true again; Start sets it true, so nothing spawns until isSpawned is set
 * false.
 */
using UnityEngine;

public class InitBoss : MonoBehaviour
{
    public static InitBoss instance;
    public GameObject myCam;
    public bool isSpawned;

    private void Awake()
    {
        // Holds the most recently awakened instance.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        isSpawned = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isSpawned)
        {
            // The integer overload excludes the upper bound, so this yields 0 or 1.
            int subBoss = Random.Range(0, 2);
            if(subBoss == 0)
            {
                ((GameObject)Instantiate(Resources.Load("SubBoss1"), transform.position, Quaternion.identity)).GetComponent<NPCMain1Controll>().SetInfo(SubBossType.SubBoss1, transform.position);
            }
            else
            {
                ((GameObject)Instantiate(Resources.Load("SubBoss2"), transform.position, Quaternion.identity)).GetComponent<NPCMain1Controll>().SetInfo(SubBossType.SubBoss2, transform.position);
            }
            
            // Setting the flag back limits each false setting to one spawn.
            isSpawned = true;
        }
    }
}
