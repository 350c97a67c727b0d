/*
 * Shows whether an ad-funded gift can be opened, or how long until it can, and refreshes once per
 * real-time second while enabled. OpenGift either requests the gift ad or, when no chance exists,
 * blinks the icon and text for about a second and restarts the refresh loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AdGift : MonoBehaviour {

  public static AdGift instance = null;

  [SerializeField] private Image icon;
  [SerializeField] private Text infoText;
  [SerializeField] private Color useColor = Color.white;
  [SerializeField] private Color notUseColor = Color.red;

  private bool hasOpenChance = false;

  private void Awake() {
    instance = this;
  }

  private void OnEnable() {
    StopAllCoroutines();
    StartCoroutine(CheckCoroutine());
  }

  private void OnDisable() {
    StopAllCoroutines();
  }

  private IEnumerator CheckCoroutine() {
    if (GameManager.isManagerReady) {
      if (DataManager.instance.HasAdGiftOpenChance()) {
        infoText.text = LanguageManager.instance.GetLanguage("menu0000");
        SetUseColor();
      }
      else {
        infoText.text = GetRemainingString();
        SetNotUseColor();
      }
    }

    yield return new WaitForSecondsRealtime(1.0f);

    // Each pass starts a new copy of itself after the wait, so the refresh repeats until
    // StopAllCoroutines runs in OnDisable or OpenGift.
    StartCoroutine(CheckCoroutine());
    yield return null;
  }

  private string GetRemainingString() {
    float remainingTime = DataManager.instance.GetAdGiftOpenRemainingTime();

    string hour = Mathf.Floor(remainingTime / 3600.0f).ToString("00");
    string min = Mathf.Floor(remainingTime % 3600.0f / 60.0f).ToString("00");
    string sec = Mathf.Floor(remainingTime % 60.0f).ToString("00");

    // Under one hour the hour field is dropped, so 125 seconds gives 02:05 while 3725 seconds
    // gives 01:02:05.
    if (remainingTime < 3600.0f) {
      return min + ":" + sec;
    }
    else {
      return hour + ":" + min + ":" + sec;
    }
  }

  public void OpenGift() {
    if (DataManager.instance.HasAdGiftOpenChance()) {
      AdsManager.instance.ShowAdGiftAd();
    }
    else {
      StopAllCoroutines();
      StartCoroutine(NotOpenGiftCoroutine());
      StartCoroutine(CheckCoroutine());
    }
  }

  private IEnumerator NotOpenGiftCoroutine() {
    bool isDefaultCol = false;

    // Ten 0.1-second steps alternate colors, starting with the use color, and the final call
    // leaves the not-use color.
    for (int i = 0; i < 10; ++i) {
      if (isDefaultCol) {
        isDefaultCol = false;
        SetNotUseColor();
      }
      else {
        isDefaultCol = true;
        SetUseColor();
      }

      yield return new WaitForSecondsRealtime(0.1f);
    }

    SetNotUseColor();
    yield return null;
  }

  private void SetUseColor() {
    icon.color = useColor;
    infoText.color = useColor;
  }

  private void SetNotUseColor() {
    icon.color = notUseColor;
    infoText.color = notUseColor;
  }
}
