using UnityEngine;

public class FadeImage : MonoBehaviour
{

    public float duration;
    public SpriteRenderer sprite;
    // Use this for initialization
    void Start ()
    {
		///Sound setting
		var sound = PlayerPrefs.GetInt("sound", 1);
        if (sound == 1)
		{
			AudioListener.pause = false;
		}
		// Any stored value other than 0 or 1 leaves the pause state unchanged.
		if (sound == 0)
		{
			AudioListener.pause = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Alpha runs 0 to 1 and back; duration 1.5 gives a 3-second cycle.
        float alpha = Mathf.PingPong(Time.time / duration, 1f);
        sprite.color = new Color(1f, 1f, 1f, alpha);
    }
}
