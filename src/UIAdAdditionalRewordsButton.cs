using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller AdditionalReward Ads Button. When Player picked normal/ special box.
/// </summary>
public class UIAdAdditionalRewordsButton : MonoBehaviour
{

    /// <summary>
    /// Subscribed in Awake, so every game start reactivates the button even after it was hidden.
    /// </summary>
    void Awake()
    {
        GameEventManager.GameStart += GameStart;
    }

    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStart;
    }

    void OnEnable()
    {
        // The button hides itself when neither coins nor gold keys were picked. It is left as is
        // before the managers are ready.
        if(GameManager.isManagerReady)
        {
            if(DataManager.instance.GetDataPickCoinCount() > 0 || DataManager.instance.GetDataPickGoldKeyCount() > 0)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void GameStart()
    {
        gameObject.SetActive(true);

    }

    /// <summary>
    /// Show reward ad.
    /// Check if reward ad is ready
    /// </summary>
    public void ShowAdVideo()
    {
        // check Ads available.
        if (AdsManager.instance.GetReadyRewardAds())
        {
            // The button is hidden before the ad plays, so it cannot request the ad again. If no
            // ad is ready, it stays visible and a notice is shown.
            gameObject.SetActive(false);
            AdsManager.instance.ShowAdditionalRewardsAd();
        }
        else
        {
            PopupManager.instance.ShowNoticeNotReadyAdsAvailable(true);
        }
    }
}
