/*
 * Resumes play: it unpauses audio only when the saved sound setting is 1 (the default), hides the
 * panel and restores map movement, time scale and the pause flag.
 */
using UnityEngine;

public class SaveMeDone : MonoBehaviour {
    public void ClickResume()
    {
        int soundVal = PlayerPrefs.GetInt("sound", 1);
        if (soundVal == 1)
        {
            AudioListener.pause = false;
        }
        this.gameObject.SetActive(false);
        Constants.isMoveMap = true;
        Time.timeScale = 1;
        Constants.isGamePaused = false;
    }
}
