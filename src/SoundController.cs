/*
 * Keeps one persistent sound manager whose sounds are child GameObjects that are activated to play
 * and deactivated to stop. Awake keeps the first instance across scene loads and destroys any
 * later duplicate. It then applies the saved sound preference to the global AudioListener pause
 * and starts sound 8.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
    public static SoundController instance;

    public GameObject[] listSound;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Object.Destroy(base.gameObject);
            return;
        }
        Object.DontDestroyOnLoad(base.gameObject);
        if (PlayerPrefs.GetInt("sound", 1) == 1) {
            AudioListener.pause = false;
        } else {
            AudioListener.pause = true;
        }
        PlaySound(8);
    }
    public void PlaySound(int index) {
        // Without a default value, a missing sound key reads as 0 here, unlike Awake's default of
        // 1, so the listener is unpaused only when the setting was explicitly saved as on.
        if (AudioListener.pause && PlayerPrefs.GetInt("sound") == 1) {
            AudioListener.pause = false;
        }
        // index must be within listSound, or an IndexOutOfRangeException is thrown.
        listSound[index].SetActive(true);
    }

    public void StopSound(int index) {
        listSound[index].SetActive(false);
    }

    public void StopAllSound() {
        for (int i = 0; i < listSound.Length; i++) {
            listSound[i].SetActive(false);
        }
    }
}
