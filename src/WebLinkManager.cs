/*
 * Opens fixed external pages through Application.OpenURL, with one public method per page. Awake
 * publishes the instance and Start sets isReady.
 */
using UnityEngine;

public class WebLinkManager : MonoBehaviour {
  public static WebLinkManager instance = null;
  public static bool isReady = false;

  private void Awake() {
    instance = this;
  }

  private void Start() {
    isReady = true;
  }

  //------------------------------------------------------------------------

  public void OpenHompage() {
    Application.OpenURL("http://www.welvavia.example");
  }

  public void OpenFacebook() {
    Application.OpenURL("https://www.facebook.com/mmzzuucom/");
  }

  public void OpenTwitter() {
    Application.OpenURL("https://twitter.com/mmzzuucom");
  }

  public void OpenInstagram() {
    Application.OpenURL("https://www.instagram.com/welvavia/");
  }

  public void OpenNaverCafe() {
    Application.OpenURL("http://cafe.naver.com/welvavia");
  }

  public void OpenRateUs() {
    // Uses a store URI scheme instead of a web address, so it opens the app store listing for the
    // given package id.
    Application.OpenURL("market://details?id=com.myapp.welvavia.defenoid");
  }
}
