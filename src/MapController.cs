/*
 * Scrolls this object down each frame until the game is paused or isBoss is set.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public static MapController instance;

    public GameObject bg1;

    private bool isShow;
    public bool isBoss;

    private void Awake()
    {
        instance = this;
        isBoss = false;
    }
    // Update is called once per frame
    private void Update()
    {
        if (!Constants.isGamePaused && !isBoss)
        {
            // The movement depends on frame rate: at 60 fps this moves about 0.84 units per
            // second.
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.014f, transform.position.z);
        }
    }

}
