/*
 * Stores movement limits: x fixed around zero, y recomputed from the camera's height on each
 * ClampAxis call.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
    public GameObject myCamera;
    public float xMin, xMax, yMin, yMax;
    public Boundary() { }

    public void ClampAxis() {
        this.xMin = -1.56f;
        this.xMax = 1.56f;
        // myCamera must be assigned first; a camera at y=5 gives 2.0 to 7.4.
        this.yMin = this.myCamera.transform.position.y - 3.0f;
        this.yMax = this.myCamera.transform.position.y + 2.4f;
    }
}
