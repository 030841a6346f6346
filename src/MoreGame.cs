/*
 * Opens one of several external pages chosen by a button id, and hides its own panel when closed.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour
{
    private string link_Zombie = string.Empty;
    private string link_Panda = string.Empty;
    private string link_Cell = string.Empty;
    private string link_Dead = string.Empty;
    private string link_Pet = string.Empty;

    // Use this for initialization
    private void Start()
    {
        // These are set in Start, so a ClickMore before Start would pass an empty string to
        // OpenURL.
        link_Zombie = "https://play.google.com/store/apps/details?id=com.zombie.io.game.online&hl=en";
        link_Panda = "https://play.google.com/store/apps/details?id=com.example.speedypanda&hl=en";
        link_Cell = "https://play.google.com/store/apps/details?id=com.example.celldestroyer&hl=en";
        link_Dead = "https://play.google.com/store/apps/details?id=com.example.deadarena&hl=en";
        link_Pet = "https://play.google.com/store/apps/details?id=com.example.petpuzzle&hl=en";
    }

    /// <summary>
    /// Ids 1 to 4 each open one stored link, and any other id does nothing. The checks are separate
    /// ifs, but the ids exclude each other, so at most one page opens per call.
    /// </summary>
    public void ClickMore(int id)
    {
        if (id == 1)
        {
            Application.OpenURL(link_Pet);
        }

        if (id == 2)
        {
            Application.OpenURL(link_Panda);
        }

        if (id == 3)
        {
            Application.OpenURL(link_Zombie);
        }
        if (id == 4)
        {
            Application.OpenURL(link_Dead);
        }
    }

    public void CloseMore()
    {
        gameObject.SetActive(false);
    }
}
