/*
 * Runs a two-stage first-play guide keyed to persistent ObscuredPrefs flags. On the first
 * character selection it shows the tutorial guide; once training has started, the next selection
 * grants a 1000-coin reward and later shows the menu guide. Start loads the flags, subscribes to
 * GameEventManager events and sets isReady, and OnDestroy removes the handlers. Delayed steps run
 * through Invoke by method name.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIGuide : MonoBehaviour
{
    public static UIGuide instance = null;
    /// <summary>
    /// Becomes true only after Start has loaded both flags and hidden the guide.
    /// </summary>
    public static bool isReady = false;

    [Header("Init")]
    [SerializeField]
    private GameObject bgObject;

    [Header("Guide UI")]
    [SerializeField]
    private GameObject tutorialGuideUI;
    [SerializeField]
    private GameObject menuGuideUI;

    private bool isPlayedTutorial = false;
    private bool isPlayedTutorialReward = false;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        GameEventManager.CharSelect += CharSelect;
        GameEventManager.GuideTraningStart += GuideTraningStart;
        // A missing key is written as false so later reads find it.
        if (ObscuredPrefs.HasKey("isPlayedTutorial"))
        {
            isPlayedTutorial = ObscuredPrefs.GetBool("isPlayedTutorial");
        }
        else
        {
            ObscuredPrefs.SetBool("isPlayedTutorial", false);
            isPlayedTutorial = false;
        }
        if (ObscuredPrefs.HasKey("isPlayedTutorialReward"))
        {
            isPlayedTutorialReward = ObscuredPrefs.GetBool("isPlayedTutorialReward");
        }
        else
        {
            ObscuredPrefs.SetBool("isPlayedTutorialReward", false);
            isPlayedTutorialReward = false;
        }

        HideGuide();
        isReady = true;
    }

    void OnDestroy()
    {
        GameEventManager.CharSelect -= CharSelect;
        GameEventManager.GuideTraningStart -= GuideTraningStart;
    }

    /// <summary>
    /// CancelInvoke drops any earlier delayed step, so only one is pending. If the tutorial has not
    /// been played, its guide opens after 0.3 s; if it has been played but not rewarded, the reward
    /// runs after 0.5 s; if both flags are set, nothing happens.
    /// </summary>
    private void CharSelect()
    {
        if (!isPlayedTutorial)
        {
            CancelInvoke();
            // Invoke looks the method up by its name string, so renaming ShowGuideTutorial,
            // PlayedTutorialReward or ShowGuideMenu silently stops these calls.
            Invoke("ShowGuideTutorial", 0.3f);
        }
        else if (isPlayedTutorial && !isPlayedTutorialReward)
        {
            CancelInvoke();
            Invoke("PlayedTutorialReward", 0.5f);
        }

    }

    private void GuideTraningStart()
    {
        ObscuredPrefs.SetBool("isPlayedTutorial", true);
        isPlayedTutorial = true;

    }

	/// <summary>
	/// Sets and saves the reward flag before granting the reward, adds 1000 coins and shows the
	/// matching gift popup, then opens the menu guide 3.45 s later.
	/// </summary>
	private void PlayedTutorialReward()
	{
		isPlayedTutorialReward = true;
		ObscuredPrefs.SetBool("isPlayedTutorialReward", true);
		PopupManager.instance.AddPopupListPlayedTutorial(true);
		DataManager.instance.AddCoin(1000);
		UIGiftManager.instance.SetGiftCoinAnimation(1000);
		CancelInvoke();
		Invoke("ShowGuideMenu", 3.45f);
	}

	public void HideGuide()
    {
        bgObject.SetActive(false);
        tutorialGuideUI.SetActive(false);
        menuGuideUI.SetActive(false);
        // Start can run before GameManager is ready, so the character preview is requested only
        // once it is.
        if(GameManager.isManagerReady)
        {
            GameManager.instance.CharacterPreview();
        }
    }

    public void ShowGuideTutorial()
    {
        GameManager.instance.PlayGroundClear();
        bgObject.SetActive(true);
        tutorialGuideUI.SetActive(true);
        menuGuideUI.SetActive(false);

    }

    public void ShowGuideMenu()
    {
        GameManager.instance.PlayGroundClear();
        bgObject.SetActive(true);
        tutorialGuideUI.SetActive(false);
        menuGuideUI.SetActive(true);

    }
}
