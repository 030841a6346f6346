/*
 * Fetches the AudioSource attached to the same GameObject on Start and checks incoming 2D
 * collisions for node-tagged objects.
 */
using UnityEngine;

public class NodeSpinWheel : MonoBehaviour
{
    private AudioSource audioSource;
    private void Start()
    {
        audioSource = base.gameObject.GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("node"))
        {
        }
    }
}
