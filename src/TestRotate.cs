using UnityEngine;

public class TestRotate : MonoBehaviour
{
    public TestRotate()
    {
    }
    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // Adds 30 degrees about z to the existing rotation instead of replacing it.
        gameObject.transform.rotation *= Quaternion.Euler(0, 0, 30);
    }

    // Update is called once per frame
    void Update()
    {
        // Grows 0.1 per frame with no cap on time, reaching 5 after about 49 frames.
        if (gameObject.transform.localScale.x < 5)
        {
            transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
        }
    }
}
