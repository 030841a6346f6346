/*
 * Scrolls the shared material's main texture vertically, with the offset wrapping every 1/speed
 * seconds.
 */
using UnityEngine;

public class QuadControl : MonoBehaviour
{
    public float speed;

    void Update()
    {
        float offset = Mathf.Repeat(Time.timeSinceLevelLoad * speed, 1);
        // sharedMaterial is changed, so every renderer using this material scrolls too.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex",new Vector3(0, offset, 0));
    }
}
