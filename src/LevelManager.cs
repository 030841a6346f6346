/*
 * Hides lock overlays when the scene starts: all of them when Constants.LevelFull is set,
 * otherwise indices 0 through the completed-level count.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public GameObject[] level, lockLevel;
    private void Awake()
    {
        instance = this;
        if (!Constants.LevelFull)
        {
            // The bound is inclusive, so with 2 levels completed the locks 0, 1 and 2 are hidden,
            // which opens the next level.
            for (int i = 0; i <= Constants.GetLevelCompleted(); i++)
            {
                // With no levels completed, only the first lock is hidden.
                if (Constants.GetLevelCompleted() == 0)
                {
                    lockLevel[0].SetActive(false);
                    return;
                }
                lockLevel[i].SetActive(false);
            }

        }
        else
        {
            for (int i = 0; i < lockLevel.Length; i++)
            {
                lockLevel[i].SetActive(false);
            }
        }
    }

}
