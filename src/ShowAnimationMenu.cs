/*
 * Unity component whose Start callback runs no code when the scene begins.
 */
using UnityEngine;

public class ShowAnimationMenu : MonoBehaviour
{
    private void Start()
    {
    }
}
