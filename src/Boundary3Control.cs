/*
 * Disables the collider of specific projectile tags entering this boundary, box colliders for two
 * tags and a circle collider for one, so they stop registering hits.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Boundary3Control : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "danta" )
        {
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (other.tag == "dandich2"  )
        {
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (other.tag == "dandich" )
        {
            other.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
