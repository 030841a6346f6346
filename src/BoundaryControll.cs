/*
 * Deactivates any object that enters this 2D trigger with one of the listed tags; objects with any
 * other tag are left active.
 */
using UnityEngine;

public class BoundaryControll : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(ListTag.TAG_DANTA) || other.CompareTag(ListTag.TAG_DAN5) || other.CompareTag(ListTag.TAG_DANTA2) || other.CompareTag(ListTag.TAG_ITEMGOLD))
        {
            other.gameObject.SetActive(false);
        }
        // Both tag groups get the same treatment, so an object that matches either group is
        // deactivated.
        if (other.CompareTag(ListTag.TAG_DANDICH) || other.CompareTag(ListTag.TAG_DANDICH2))
        {
            other.gameObject.SetActive(false);
        }

    }
}
