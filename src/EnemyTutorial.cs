/*
 * Starts its path move after a delay and pauses the tween when Constants.isTutorialPause is
 * raised. It reports hits to TutorialManager.instance, which uses that shared counter and its
 * require value to decide when the tutorial step ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy that flies an iTween path after timeStart seconds, freezes while the tutorial pauses, and
/// counts toward the current step's kill target when hit.
/// </summary>
public class EnemyTutorial : MonoBehaviour
{
    public float timeRun;
    public float timeDelay;
    public string pathName;
    public float timeStart;
    public GameObject target;
    /// <summary>
    /// Set by the first pause and never cleared, so pauses after the first one do not pause this
    /// enemy or show target again.
    /// </summary>
    private bool isStop;
    private bool isResume;
    public int typeMove;
    /// <summary>
    /// Start runs as a coroutine, so the tween begins timeStart seconds after the object starts.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(timeStart);
        Tween();
    }

    // Update is called once per frame
    void Update()
    {
        if(Constants.isTutorialPause == true && isStop == false)
        {
            iTween.Pause(gameObject);
            target.SetActive(true);
            isStop = true;
        }
       
        // When the pause flag is off the target is hidden and the flight resumes.
        if (Constants.isTutorialPause == false && target.activeInHierarchy)
        {
            iTween.Resume(gameObject);
            target.SetActive(false);
        }
    }

    public void Tween()
    {
        // typeMove 1 passes the "axis" "z" option along with orient-to-path, and 2 leaves it out;
        // any other value never starts a tween.
        if(typeMove == 1)
        {
            iTween.MoveTo(gameObject, iTween.Hash(
            "path", iTweenPath.GetPath(pathName),
            "time", timeRun,
            "delay", timeDelay,
            "axis", "z",
            "orienttopath", true,
            "looktime", 0.1f,
            "easetype", iTween.EaseType.linear));
        }
        else if (typeMove == 2)
        {
            iTween.MoveTo(gameObject, iTween.Hash(
             "path", iTweenPath.GetPath(pathName),
             "time", timeRun,
             "delay", timeDelay,        
             "orienttopath", true,
             "looktime", 0.1f,
 
             "easetype", iTween.EaseType.linear));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("danta") || other.CompareTag("danta2") || other.CompareTag("dan5"))
        {
            TutorialManager.instance.targetNumber++;
            // Example: with require 4, the fourth hit makes targetNumber 4, so step advances and
            // the count resets to 0. Clearing isNext lets TutorialManager.Update run the next
            // step's setup.
            if(TutorialManager.instance.targetNumber >= TutorialManager.instance.require)
            {
                TutorialManager.instance.isNext = false;
                TutorialManager.instance.step++;
                MyPlaneController.instance.isFire = false;
                TutorialManager.instance.targetNumber = 0;
            }         
            ExplosionControl expControl = GameManager.Instance.explosionFix1Pool.New();
            expControl.SetInfo(transform.position);
            gameObject.SetActive(false);
            other.gameObject.SetActive(false);
        }
    }
}
