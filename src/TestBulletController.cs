using UnityEngine;

public class TestBulletController : MonoBehaviour
{
    private float speed = 5f;

    // Start is called before the first frame update
    private void Start()
    {
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    }

    // Update is called once per frame
    private void Update()
    {
        GetComponent<Rigidbody2D>().velocity = transform.up * speed;
        // Grows 0.1 per frame with no deltaTime, so from 0.1 it passes 2 after about 19 frames.
        if (gameObject.transform.localScale.x < 2)
        {
            transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
        }
    }
}
