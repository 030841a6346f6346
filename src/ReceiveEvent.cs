/*
 * Shows and pays out online gifts from a menu. On Start it subscribes to SocialController's
 * giveGift event, and each time that event fires with an index, the gift button animates and that
 * slot's claim button and sprite are switched on. Claiming through btRcveiveGift grants the
 * package for that index, logs it, resets the slot's visuals, counts the claim and refreshes daily
 * missions. Slot indices 0 to 5 address btGift, itemGift and bgReceived in parallel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.miralio.sdkminigame;

public class ReceiveEvent : MonoBehaviour
{
    public GameObject[] btGift;
    public GameObject[] itemGift;
    public GameObject[] bgReceived;
    public Sprite bgReceive;
    public Sprite bgUnreceive;
    public Button gift;
    Animator animGift;
    public Button btnClose;
    public GameObject panelOnlineGift;

    WaitForSeconds waitReceive;

    void Start()
    {
        // Cached once so the reset coroutine does not allocate a new wait on each run.
        waitReceive = new WaitForSeconds(2.0f);

        animGift = gift.GetComponent<Animator>();
        gift.onClick.AddListener(() => OpenGiftClick());
        btnClose.onClick.AddListener(() => ClosePopup());
        SocialController.instance.giveGift += ActiveReceiveGift;

        // Marks the first giftNumberOfTime slots as already received, so bgReceived needs at least
        // that many entries; a value of 3 activates slots 0, 1 and 2.
        for (int i = 0; i < ParaSocial.giftNumberOfTime; i++)
        {
            bgReceived[i].SetActive(true);
        }
    }

    /// <summary>
    /// Handler for giveGift: giftIndex picks the slot whose claim button appears and whose
    /// background becomes bgReceive.
    /// </summary>
    void ActiveReceiveGift(int giftIndex)
    {
        if (gift != null)
        {
            animGift.SetBool("isGift", true);
        }
        if (btGift[giftIndex] != null)
        {
            btGift[giftIndex].SetActive(true);
        }
        if (itemGift[giftIndex] != null)
        {
            itemGift[giftIndex].GetComponent<Image>().sprite = bgReceive;
        }
    }

    void OpenGiftClick()
    {
        // The panel opens only while MenuEventListener's isClick flag is false.
        if (MenuEventListener.instance.isClick == false)
        {
            panelOnlineGift.SetActive(true);
        }
    }

    void ClosePopup()
    {
        panelOnlineGift.SetActive(false);
    }

    /// <summary>
    /// Claims the gift at idGift and sets hasReceiveGift. An index outside 0 to 5 grants nothing,
    /// but the rest of the method still runs and indexes the arrays with it.
    /// </summary>
    public void btRcveiveGift(int idGift)
    {
        ParaSocial.hasReceiveGift = true;
        switch (idGift)
        {
            case 0:
                ReceivePackage1();
                break;
            case 1:
                ReceivePackage2();
                break;
            case 2:
                ReceivePackage3();
                break;
            case 3:
                ReceivePackage4();
                break;
            case 4:
                ReceivePackage5();
                break;
            case 5:
                ReceivePackage6();
                break;
        }
        SDKManager.instance.LogScreenGoogleAnalytics("Claim online gift " + idGift.ToString());

        MenuEventListener.instance.UpdateText();
        animGift.SetBool("isGift", false);
        btGift[idGift].SetActive(false);
        itemGift[idGift].GetComponent<Image>().sprite = bgUnreceive;
        // Counts the claim before daily missions are refreshed, so the refresh sees the new total.
        Constants.onlineGiftOpenedToday.Value++;
        if (DailyMissionController.instance != null)
        {
            DailyMissionController.instance.UpdateMissionProgress();
            DailyMissionController.instance.UpdateNotification();
        }
    }

    void ReceivePackage1()
    {
        Constants.AddCoin(300);
        Constants.SaveCoin();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "300 GOLD RECEIVED !";
        bgReceived[0].SetActive(true);

        // Item buttons are rechecked only while the item canvas is active in the hierarchy.
        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }

    void ReceivePackage2()
    {
        Constants.AddCoin(600);
        Constants.SaveCoin();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "600 GOLD RECEIVED !";
        bgReceived[1].SetActive(true);

        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }

    void ReceivePackage3()
    {
        Constants.AddCoin(750);
        Constants.SaveCoin();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "750 GOLD RECEIVED !";
        bgReceived[2].SetActive(true);

        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }

    void ReceivePackage4()
    {
        Constants.AddCoin(900);
        Constants.AddCrystal(3);
        Constants.SaveCoin();
        Constants.SaveCrystal();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "900 GOLD, 3 CRYSTAL RECEIVED !";
        bgReceived[3].SetActive(true);

        if (MenuEventListener.instance.itemCanvas.activeInHierarchy)
        {
            UIListItem.instance.CheckEnableButton();
        }
    }

    void ReceivePackage5()
    {
        Constants.AddEnergy(90);
        Constants.SaveEnergy();
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = "90 ENERGIES RECEIVED !";
        // This energy package refreshes the energy counter text instead of the item buttons.
        MenuEventListener.instance.UpdateTxtCounter(0);
        bgReceived[4].SetActive(true);
    }

    void ReceivePackage6()
    {
        // With int arguments, Random.Range excludes the maximum, so gold is from 300 to 900
        // inclusive.
        int gold = Random.Range(300, 901);
        Constants.AddCoin(gold);
        Constants.SaveCoin();
        Constants.AddCrystal(3);
        Constants.SaveCrystal();

        bgReceived[5].SetActive(true);
        UIListItem.instance.popupSuccess.SetActive(true);
        UIListItem.instance.txtSuccessContent.text = gold.ToString() + " GOLD, 3 CRYSTAL RECEIVED ";

        // Only this last package schedules the reset of all received markers.
        StartCoroutine(WaitSwitchUnreceived());
    }

    /// <summary>
    /// Waits the cached two seconds, then hides bgReceived slots 0 to 5, so that array needs at
    /// least six entries.
    /// </summary>
    IEnumerator WaitSwitchUnreceived()
    {
        yield return waitReceive;
        for (int i = 0; i < 6; i++)
        {
            bgReceived[i].SetActive(false);
        }
    }
}
