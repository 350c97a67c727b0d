/*
 * Colors the normal prize box icon and text by whether DataManager reports a prize chance,
 * rechecking once a second while enabled. Tapping opens the prize when allowed. Otherwise it
 * bounces the coin display and flashes the box before settling on the not-use color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NormalGiftBox : MonoBehaviour {

    public static NormalGiftBox instance;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;

    private bool hasOpenChance;
    [SerializeField]
    private Color useColor = Color.white;
    [SerializeField]
    private Color notUseColor = Color.red;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // No color is set before this, but the first check runs at once, up to its first yield.
        StartCoroutine(CheckCoroutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator CheckCoroutine()
    {
        if (GameManager.isManagerReady)
        {
            if (DataManager.instance.HasPrizeOpenChance())
            {
                SetUseColor();
            }
            else
            {
                SetNotUseColor();
            }
        }
        yield return new WaitForSecondsRealtime(1f);
        // Starting a new copy after a realtime second makes a loop that timeScale does not slow;
        // OnDisable ends it.
        StartCoroutine(CheckCoroutine());
        yield return null;
    }

    public void OpenGift()
    {
        if (DataManager.instance.HasPrizeOpenChance())
        {
            DataManager.instance.OpenPrize();
        }
        else
        {
            UIDataDisplay.instance.CoinDataBounce();
            // The check loop is stopped so it cannot recolor the box in the middle of the flash.
            StopAllCoroutines();
            StartCoroutine(NotOpenGiftCoroutine());
        }
    }

    private IEnumerator NotOpenGiftCoroutine()
    {
        bool isDefaultCol = false;
        // Ten 0.1 s steps, starting with the use color, flash the box for about one second.
        for (int i = 0; i < 10; ++i)
        {
            if (isDefaultCol == true)
            {
                isDefaultCol = false;
                SetNotUseColor();
            }
            else
            {
                isDefaultCol = true;
                SetUseColor();
            }

            yield return new WaitForSecondsRealtime(0.1f);
        }
        SetNotUseColor();
        yield return null;
    }

    private void SetUseColor()
    {
        icon.color = useColor;
        infoText.color = useColor;
    }
    private void SetNotUseColor()
    {
        icon.color = notUseColor;
        infoText.color = notUseColor;
    }
}
