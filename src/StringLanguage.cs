/*
 * Holds the UI strings as a scene singleton. The defaults are English, and LoadJsonLanguage
 * overwrites them in place.
 */
using UnityEngine;

public class StringLanguage : MonoBehaviour
{
    public static StringLanguage instance;
    public string STR_TOUCHTOPLAY = "touch to play";
    public string STR_FIGHT         = "fight";
    public string STR_PAUSE         = "pause";
    void Awake()
    {
        instance = this;
    }
}
