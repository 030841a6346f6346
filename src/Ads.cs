/*
 * Gives UI handlers that load the Lobby scene or open a given URL, and quits the application when
 * Escape is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ads : MonoBehaviour {
    public void Game()
    {
		Application.LoadLevel("Lobby");
    }
    public void MoreGame(string url)
    {
        Application.OpenURL(url);
    }
    // Update is called once per frame
    void Update () {
        // On Android, Unity maps the back button to KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
