/*
 * Component whose OnEnable callback runs no code when the object is activated.
 */
using UnityEngine;

public class ShowPlane : MonoBehaviour {
    private void OnEnable() {
    }
}
