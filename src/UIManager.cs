/*
 * Switches panels through the round. startGame hides the main menu and runs a three-second
 * countdown that ends in GameManager.sessionStarted. updateSessionInfo refreshes the timer and
 * kill count and shows an overlay for the last five seconds. timeout fills a seven-row results
 * table, and continueButtonClicked returns to the main menu, notifies GameManager and shows an ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject mainMenuPanel;
    public GameObject inGameMenuPanel;
    public GameObject beforeStartPanel;
    public GameObject timeoutPanel;

    public GameObject lastSecondsShowImage;

    public Text remainingSecondsText;
    public Text sessionRemainingTimeText;
    public Text sessionKillCountText;
    public Text lastSecondsText;
    public Text scoretext;

    /// <summary>
    /// Assigned in Awake; if more than one UIManager exists, the last to wake wins.
    /// </summary>
    public static UIManager instance;

    public Text timeoutPanel_1_name;
    public Text timeoutPanel_2_name;
    public Text timeoutPanel_3_name;
    public Text timeoutPanel_4_name;
    public Text timeoutPanel_5_name;
    public Text timeoutPanel_6_name;
    public Text timeoutPanel_7_name;

    public Text timeoutPanel_1_score;
    public Text timeoutPanel_2_score;
    public Text timeoutPanel_3_score;
    public Text timeoutPanel_4_score;
    public Text timeoutPanel_5_score;
    public Text timeoutPanel_6_score;
    public Text timeoutPanel_7_score;



    void Awake()
    {
        instance = this;
    }

    public void startGame()
    {
        mainMenuPanel.SetActive(false);
        beforeStartPanel.SetActive(true);

        // Started by name, so the coroutine is found by its method name.
        StartCoroutine("activateCountDownForGame");
    }

    public void gameOver()
    {
        mainMenuPanel.SetActive(true);
    }



    public void UpdateScore(int score)
    {
        scoretext.text = "Score: " + score;
    }

    /// <summary>
    /// Shows 3, then 2, 1 and 0 at one-second steps; at 0 it swaps panels, resets the text to "3"
    /// for the next round and starts the session, about three seconds after the call.
    /// </summary>
    IEnumerator activateCountDownForGame()
    {
        int remainingTime = 3;
        remainingSecondsText.text = remainingTime.ToString();

        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            remainingTime -= 1;
            remainingSecondsText.text = remainingTime.ToString();

            if(remainingTime <= 0)
            {
                inGameMenuPanel.SetActive(true);
                beforeStartPanel.SetActive(false);
                remainingSecondsText.text = "3";
                GameManager.instance.sessionStarted();

                break;
            }
        }
    }

    public void updateSessionInfo(int sessionRemainingTime, int sessionKillCount)
    {
        sessionRemainingTimeText.text = secondsToText(sessionRemainingTime);
        sessionKillCountText.text = "Kill : " + sessionKillCount;

        // Negative times also pass this check; the next block then hides the image and overwrites
        // both texts with "00:00" in place of the negative formatting.
        if(sessionRemainingTime <= 5)
        {
            lastSecondsShowImage.SetActive(true);
            lastSecondsText.text = secondsToText(sessionRemainingTime);
            lastSecondsText.gameObject.SetActive(true);
        }

        if(sessionRemainingTime < 0)
        {
            lastSecondsShowImage.SetActive(false);
            sessionRemainingTimeText.text = "00:00";
            lastSecondsText.text = "00:00";
        }
    }


    /// <summary>
    /// Expects at least seven players sorted with the leader first; a shorter list throws an
    /// out-of-range exception before the panel is shown.
    /// </summary>
    public void timeout(List<Player> scoreSortedPlayerList)
    {
        lastSecondsShowImage.SetActive(false);
        mainMenuPanel.SetActive(false);
        inGameMenuPanel.SetActive(false);
        beforeStartPanel.SetActive(false);

        timeoutPanel_1_name.text = scoreSortedPlayerList[0].playerName;
        timeoutPanel_2_name.text = scoreSortedPlayerList[1].playerName;
        timeoutPanel_3_name.text = scoreSortedPlayerList[2].playerName;
        timeoutPanel_4_name.text = scoreSortedPlayerList[3].playerName;
        timeoutPanel_5_name.text = scoreSortedPlayerList[4].playerName;
        timeoutPanel_6_name.text = scoreSortedPlayerList[5].playerName;
        timeoutPanel_7_name.text = scoreSortedPlayerList[6].playerName;

        timeoutPanel_1_score.text = scoreSortedPlayerList[0].score.ToString();
        timeoutPanel_2_score.text = scoreSortedPlayerList[1].score.ToString();
        timeoutPanel_3_score.text = scoreSortedPlayerList[2].score.ToString();
        timeoutPanel_4_score.text = scoreSortedPlayerList[3].score.ToString();
        timeoutPanel_5_score.text = scoreSortedPlayerList[4].score.ToString();
        timeoutPanel_6_score.text = scoreSortedPlayerList[5].score.ToString();
        timeoutPanel_7_score.text = scoreSortedPlayerList[6].score.ToString();

        timeoutPanel.SetActive(true);
    }

    public void continueButtonClicked()
    {
        lastSecondsShowImage.SetActive(false);
        mainMenuPanel.SetActive(true);
        inGameMenuPanel.SetActive(false);
        beforeStartPanel.SetActive(false);
        timeoutPanel.SetActive(false);
        GameManager.instance.continueClicked();
        // GameManager is notified before the ad is requested.
        AdManager.instance.showAd();
    }

    /// <summary>
    /// Example: 75 gives "01:15" and 3725 gives "01:02:05"; the hours field appears only from 3600
    /// seconds up.
    /// </summary>
    string secondsToText(float time)
    {
        TimeSpan t = TimeSpan.FromSeconds(time);

        if(time >= 3600)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }
        else
        {
            return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
        
    }
}
