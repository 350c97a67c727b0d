/*
 * Shows a to-do bullet when at least one of the normal box, special box, ad gift or free gift
 * checks selected in the Inspector reports an open chance. It rechecks once a second in real time
 * while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controll ToDo bullet object on/off.
/// </summary>
public class ToDoChecker : MonoBehaviour
{
    [SerializeField]
    private Image toDoBullet;
    [SerializeField]
    private bool isNormalBoxToDo;
    [SerializeField]
    private bool isSpecialBoxToDo;
    [SerializeField]
    private bool isAdGiftToDo;
    [SerializeField]
    private bool isFreeGiftToDo;
    [SerializeField]
    private bool isPlaytimeGiftToDo;

    void OnEnable()
    {
        StartCoroutine(CheckCoroutine());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator CheckCoroutine()
    {
        // Starts false on each pass, so the bullet hides as soon as no selected check passes.
        bool hasToDo = false;

        if (GameManager.isManagerReady)
        {
            // The checks are independent: with both box flags set, either chance alone shows the
            // bullet.
            if (isNormalBoxToDo)
            {
                if (DataManager.instance.HasPrizeOpenChance())
                {
                    hasToDo = true;
                }
            }
            if (isSpecialBoxToDo)
            {
                if (DataManager.instance.HasSpecialPrizeOpenChance())
                {
                    hasToDo = true;
                }
            } 
            if (isAdGiftToDo)
            {
                if (DataManager.instance.HasAdGiftOpenChance())
                {
                    hasToDo = true;
                }
            }
            if (isFreeGiftToDo)
            {
                if (DataManager.instance.HasFreeGiftOpenChance())
                {
                    hasToDo = true;
                }
            }

            if (hasToDo == true)
            {
                toDoBullet.gameObject.SetActive(true);
            }
            else
            {
                toDoBullet.gameObject.SetActive(false);
            }           
        }
        else
        {
            // The bullet stays hidden until the managers are ready.
            toDoBullet.gameObject.SetActive(false);
        }

        yield return new WaitForSecondsRealtime(1f);
        // Each pass starts a new copy after a realtime second; OnDisable's StopAllCoroutines ends
        // the loop.
        StartCoroutine(CheckCoroutine());
        yield return null;
    }
}
