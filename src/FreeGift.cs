/*
 * Shows whether the free gift can be opened. Once a second it shows either a localized ready text
 * in the use color or a countdown to the next chance in the not-use color. Tapping opens the gift
 * through DataManager when allowed. Otherwise it stops the refresh loop and flashes the icon and
 * text.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class FreeGift : MonoBehaviour {

    public static FreeGift instance;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;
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
        SetUseColor();
        // StartCoroutine runs the body up to its first yield at once, so the text is set on this
        // same frame.
        StartCoroutine(CheckCoroutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator CheckCoroutine()
    {
        // Until the managers are ready nothing is drawn, but the loop still tries again every
        // second.
        if (GameManager.isManagerReady)
        {
            if (DataManager.instance.HasFreeGiftOpenChance())
            {
                infoText.text = LanguageManager.instance.GetLanguage("menu0000");
                SetUseColor();
            }
            else
            {
                infoText.text = GetRemainingString();
                SetNotUseColor();
            }
        }
        yield return new WaitForSecondsRealtime(1f);
        // Each pass starts a fresh copy of itself and ends, which makes a one-second realtime loop
        // that timeScale does not slow. OnDisable's StopAllCoroutines ends it.
        StartCoroutine(CheckCoroutine());
        yield return null;
    }

    private string GetRemainingString()
    {
        float remainingTime = DataManager.instance.GetFreeGiftOpenRemainingTime();

        // For example, 3725 s gives 01:02:05. Below one hour the hour field is dropped, so 125 s
        // gives 02:05.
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

    public void OpenGift()
    {
        if (DataManager.instance.HasFreeGiftOpenChance())
        {
            DataManager.instance.OpenFreeGift();
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(NotOpenGiftCoroutine());
        }
    }

    private IEnumerator NotOpenGiftCoroutine()
    {
        bool isDefaultCol = false;
        // Ten 0.1 s steps alternate the colors, starting with the use color, for about one second
        // before settling on the not-use color.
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
