/*
 * Runs the tutorial as a step machine. Update starts one coroutine for the current step while
 * isNext is false. Each coroutine shows a wave, waits, sets require and raises
 * Constants.isTutorialPause with hint objects. EnemyTutorial hits advance step and clear isNext,
 * PopupTutorial clears the pause, and step 9 runs the win sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last TutorialManager to wake is the one the
    /// other scripts reach.
    /// </summary>
    public static TutorialManager instance;
    public GameObject[] hand;
    public GameObject[] listWave;
    public GameObject[] effGood;
    public GameObject support;
    public GameObject shield;
    public int step;
    /// <summary>
    /// False means the current step's setup has not run yet. Update sets it true after starting a
    /// step, and EnemyTutorial clears it when step advances.
    /// </summary>
    public bool isNext;
    private float timeCounter;
    private WaitForSeconds time1;
    private WaitForSeconds time2;
    private WaitForSeconds time3;
    private WaitForSeconds time4;
    private WaitForSeconds time5;
    private WaitForSeconds time6;
    private WaitForSeconds timeWin;
    public GameObject[] bgBlack;
    public GameObject panelRight;
    public GameObject buttonRocket;
    public GameObject buttonSupport;
    public GameObject buttonShield;
    public GameObject groupPopup;
    public GameObject groupHand;
   /// <summary>
   /// These hold the hits scored in the current step and the hits it needs. EnemyTutorial compares
   /// them and resets targetNumber to 0 when the step advances.
   /// </summary>
   public int targetNumber;
   public int require;
   private bool isDone;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {      
        require = 2;
        targetNumber = 0;
        step = 1;
        timeCounter = 0;
        // Each wait object is cached once here and reused; time5 serves both WaitStep5 and the
        // final delay in WaitWin.
        time1 = new WaitForSeconds(4.2f);
        time2 = new WaitForSeconds(4.5f);
        time3 = new WaitForSeconds(6f);
        time4 = new WaitForSeconds(6f);
        time5 = new WaitForSeconds(1f);
        time6 = new WaitForSeconds(2f);
        timeWin = new WaitForSeconds(4f);
    }

    // Update is called once per frame
    void Update()
    {
        // Each block runs once per step because isNext is set in the same frame. Steps 7 and 8
        // have no block, so nothing starts for them.
        if (step == 1 && !isNext)
        {
            StartCoroutine(WaitStep1());
            isNext = true;
        }
        if(step == 2 && !isNext)
        {
            effGood[0].SetActive(true);
            StartCoroutine(WaitStep2());
            isNext = true;
        }
        if (step == 3 && !isNext)
        {
            effGood[1].SetActive(true);
            StartCoroutine(WaitStep3());
            isNext = true;
        }
        if (step == 4 && !isNext)
        {
            support.SetActive(false);
            effGood[2].SetActive(true);
            StartCoroutine(WaitStep4());
            isNext = true;
        }
        if (step == 5 && !isNext)
        {
            support.SetActive(false);
            MyPlaneController.instance.fireRocket = false;
            MyPlaneController.instance.isFire = false;
            effGood[3].SetActive(true);
            StartCoroutine(WaitStep5());
            isNext = true;
        }
        if (step == 6 && !isNext)
        {
            MyPlaneController.instance.isFire = false;
            MyPlaneController.instance.fireRocket = false;
            support.SetActive(false);
            effGood[4].SetActive(true);
            StartCoroutine(WaitStep6());
            isNext = true;
        }
        // isDone stops the win sequence from restarting on later frames while step stays at 9.
        if (step == 9 && !isDone)
        {
            groupPopup.SetActive(false);
            groupHand.SetActive(false);
            StartCoroutine(WaitWin());
            isDone = true;
        }
    }

    /// <summary>
    /// The wave shows at once, but the pause and hint come after time1, so its enemies fly for 4.2
    /// seconds first.
    /// </summary>
    IEnumerator WaitStep1()
    {
        listWave[0].SetActive(true);
        yield return time1;
        require = 2;
        hand[0].SetActive(true);
        bgBlack[0].SetActive(true);
        Constants.isTutorialPause = true;
    }
    IEnumerator WaitStep2()
    {
        listWave[1].SetActive(true);
        yield return time2;
        require = 4;
        Constants.isTutorialPause = true;
        hand[1].SetActive(true);
        bgBlack[1].SetActive(true);
    }
    IEnumerator WaitStep3()
    {
        listWave[2].SetActive(true);
        yield return time3;
        require = 6;
        Constants.isTutorialPause = true;
        hand[2].SetActive(true);
        bgBlack[2].SetActive(true);
        // Step 3 opens the right panel with the rocket and shield buttons hidden and leaves
        // buttonSupport as it is.
        panelRight.SetActive(true);
        buttonRocket.SetActive(false);
        buttonShield.SetActive(false);
    }
    IEnumerator WaitStep4()
    {
        listWave[3].SetActive(true);
        support.SetActive(false);
        yield return time4;
        // The plane level rises through the tutorial: 1 here, 4 in step 5 and 8 in step 6.
        MyPlaneController.instance.level = 1;
        buttonRocket.SetActive(true);
        require = 6;
        Constants.isTutorialPause = true;
        hand[3].SetActive(true);
        bgBlack[3].SetActive(true);
    }
    IEnumerator WaitStep5()
    {
        listWave[4].SetActive(true);
        yield return time5;
        MyPlaneController.instance.level = 4;
        MyPlaneController.instance.isFire = true;
        MyPlaneController.instance.energy = 10000;
        buttonShield.SetActive(true);
        Constants.isTutorialPause = true;
        hand[4].SetActive(true);
        bgBlack[4].SetActive(true);
    }
    IEnumerator WaitStep6()
    {
        listWave[5].SetActive(true);
        yield return time6;
        MyPlaneController.instance.level = 8;
        Constants.isTutorialPause = true;
        // Step 6 shows no hand; PopupTutorial's step 6 branch enables support, rockets and
        // effGood[5] when the popup is closed.
        bgBlack[5].SetActive(true);
    }
    IEnumerator WaitWin()
    {
        // The plane fires for timeWin (4 s) with bgBlack[6] shown. Then firing, rockets, shield
        // and support stop, and Constants.won is set one second (time5) later.
        MyPlaneController.instance.isFire = true;
        bgBlack[6].SetActive(true);
        yield return timeWin;
        MyPlaneController.instance.isFire = false;
        MyPlaneController.instance.fireRocket = false;
        shield.SetActive(false);
        support.SetActive(false);
        yield return time5;
        Constants.won = true;
    }
}
