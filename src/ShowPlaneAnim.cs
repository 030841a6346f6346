/*
 * Plays a delayed upgrade animation on three Animators when this object's id matches the current
 * plane and the shared isShowAnim flag is set. Update polls every frame and clears the flag on the
 * first matching frame, so each request is handled once. The coroutine sets isUpgrade on all three
 * Animators three seconds later.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class ShowPlaneAnim : MonoBehaviour
{
    [SpineAnimation("", "")]
    public string anim1;

    [SpineAnimation("", "")]
    public string anim2;

    [SpineAnimation("", "")]
    public string upgradeAnim;

    public Animator skeleton;

    public Animator skeleton1;

    public Animator skeleton2;

    public int id;

    private void Update()
    {
        if (id == (int)Constants.currentPlane && Constants.isShowAnim)
        {
            // A skeleton already marked as upgraded skips the coroutine but still clears the flag,
            // so the request is not retried.
            if (!skeleton.GetBool("isUpgrade"))
            {
                StartCoroutine(ShowAnim());
                Constants.isShowAnim = false;
            }
            else
            {
                Constants.isShowAnim = false;
            }
        }
    }

    private IEnumerator ShowAnim()
    {
        yield return new WaitForSeconds(3f);
        skeleton1.SetBool("isUpgrade", true);
        skeleton2.SetBool("isUpgrade", true);
        skeleton.SetBool("isUpgrade", true);
    }
}
