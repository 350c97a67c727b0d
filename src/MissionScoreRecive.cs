/*
 * Shows one of four states for a difficulty's mission reward: locked, waiting for the next
 * mission, mission running, or reward ready to collect. CheckMode picks the state from DataManager
 * and MissionManager. Each Set method shows its own object and hides the other three, and only the
 * running and ready states make the button interactable. The waiting state runs a one-second
 * realtime loop that updates the countdown until the mission begins.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts;

public class MissionScoreRecive : MonoBehaviour {
    [SerializeField]
    private GameDifficulty gameDifficulty;
    [SerializeField]
    private GameObject lockObj;
    [SerializeField]
    private GameObject nextObj;
    [SerializeField]
    private GameObject ingObj;
    [SerializeField]
    private GameObject reciveObj;
    [SerializeField]
    private Text nextMissionLimitTimeText;
    [SerializeField]
    private Text missionCompleteGuageText;
    [SerializeField]
    private Button myButton;

    
    void OnEnable()
    {
        CheckMode();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }



    public void CheckMode()
    {
        if (GameManager.isManagerReady)
        {
            // The reward check comes first. An unlocked difficulty with a reward to collect shows
            // the ready state even if the next-mission timer has also run out.
            if (DataManager.instance.GetUnlockedDifficultyLevel(gameDifficulty))
            {
                if (MissionManager.instance.HasReciveMissionScoreChance(gameDifficulty))
                {
                    SetReciveMode();
                }
                else if( MissionManager.instance.GetNextMissionRemainingTime(gameDifficulty) <= 0)
                {
                    SetIngMode();
                }
                else
                {
                    SetNextMode();
                }
            }
            else
            {
                SetLockMode();
            }
        }
    }

    private IEnumerator CheckCoroutine()
    {    
        // At zero the display switches to the running state, whose StopAllCoroutines ends this
        // loop at its next yield.
        if (MissionManager.instance.GetNextMissionRemainingTime(gameDifficulty) <= 0)
        {
            SetIngMode();
        }
        else
        {
            nextMissionLimitTimeText.text = GetRemainingString();
        }

        yield return new WaitForSecondsRealtime(1f);
        // Restarting itself after a realtime second keeps the countdown going while timeScale is
        // 0. OnDisable's StopAllCoroutines ends the loop.
        StartCoroutine(CheckCoroutine());
        yield return null;
    }

    private string GetRemainingString()
    {
        float remainingTime = MissionManager.instance.GetNextMissionRemainingTime(gameDifficulty);

        // For example, 3725 s left reads 01:02:05, while 125 s reads 02:05.
        string hours = Mathf.Floor(remainingTime / (60 * 60)).ToString("00");
        string minutes = Mathf.Floor(remainingTime % (60 * 60) / 60).ToString("00");
        string seconds = Mathf.Floor(remainingTime % 60).ToString("00");
        if (remainingTime < (60 * 60))
        {
            return minutes + ":" + seconds;
        }
        else
        {
            return hours + ":" + minutes + ":" + seconds;
        }
    }

    private void SetLockMode()
    {
        // Stops any countdown loop so it cannot switch the display out of the locked state.
        StopAllCoroutines();

        // The state objects are optional, but myButton must be assigned.
        if (lockObj != null)
        {
            lockObj.SetActive(true);
        }
        if (nextObj != null)
        {
            nextObj.SetActive(false);
        }
        if (ingObj != null)
        {
            ingObj.SetActive(false);
        }
        if (reciveObj != null)
        {
            reciveObj.SetActive(false);
        }

        myButton.interactable = false;
    }

    private void SetNextMode()
    {
        if (lockObj != null)
        {
            lockObj.SetActive(false);
        }
        if (nextObj != null)
        {
            nextObj.SetActive(true);
        }
        if (ingObj != null)
        {
            ingObj.SetActive(false);
        }
        if (reciveObj != null)
        {
            reciveObj.SetActive(false);
        }

        // Started after the objects are set. The countdown text appears at once because a
        // coroutine runs to its first yield immediately.
        StartCoroutine(CheckCoroutine());
        myButton.interactable = false;
    }

    private void SetIngMode()
    {
        StopAllCoroutines();

        if (lockObj != null)
        {
            lockObj.SetActive(false);
        }
        if (nextObj != null)
        {
            nextObj.SetActive(false);
        }
        if (ingObj != null)
        {
            ingObj.SetActive(true);
        }
        if (reciveObj != null)
        {
            reciveObj.SetActive(false);
        }

        myButton.interactable = true;
        // Shows progress as score over total, for example 3 / 10.
        missionCompleteGuageText.text = MissionManager.instance.GetMissionScore(gameDifficulty) + " / " 
            +MissionManager.instance.GetMissionTotalScore(gameDifficulty);
    }

    private void SetReciveMode()
    {
        StopAllCoroutines();

        if (lockObj != null)
        {
            lockObj.SetActive(false);
        }
        if (nextObj != null)
        {
            nextObj.SetActive(false);
        }
        if (ingObj != null)
        {
            ingObj.SetActive(false);
        }
        if (reciveObj != null)
        {
            reciveObj.SetActive(true);
        }

        myButton.interactable = true;
    }
    
}
