/*
 * Camera shake: Update enables the Animation while shakeCam is set, and stopShare resets position
 * to origin and disables it.
 */
using UnityEngine;

public class CamiAni : MonoBehaviour
{
    public static CamiAni instance;

    public bool shakeCam;
    public Animation _ani;
    void Start()
    {
        instance = this;
    }


    void Update()
    {
        if (shakeCam)
        {
            _ani.enabled = true;
        }
    }
    public void stopShare()
    {
        transform.position = new Vector3(0, 0, 0);
        _ani.enabled = false;
    }
}
