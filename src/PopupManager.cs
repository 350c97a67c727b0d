/*
 * Queues and shows short top-bar messages, a yes/no selection dialog and timed tutorial hints,
 * driven by game events and by public calls from other scripts. Messages land in one of two lists:
 * notices, which show as soon as they are queued, and popups, which wait until nothing is showing
 * and popups have been enabled. PopupShow takes the head of a list into the shared top-bar UI, and
 * NextPopupCheck dismisses it and pulls the next one. Nothing shows until SetStartPopup runs, one
 * second after Start or after training begins. Tutorial hints chain through delayed Invoke calls
 * and stop once the game state leaves training.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; if several instances wake, the last one to run Awake is the one stored here.
    /// </summary>
    public static PopupManager instance;

    [SerializeField]
    GameObject controllerUI;

    [Header("Top Bar Popup")]
    [SerializeField]
    GameObject topBarPopupGroup;
    [SerializeField]
    Image topBarPopupBox;
    [SerializeField]
    Text topBarPopupTxt;

    [Header("Selection Popup")]
    [SerializeField]
    GameObject selectionPopupGroup;
    [SerializeField]
    Image selectionPopupBox;
    [SerializeField]
    Text selectionPopupTxt;

    [Header("Guide popup")]
    [SerializeField]
    GameObject guidePopupGroup;
    [SerializeField]
    Text guidePopupTxt;

    /// <summary>
    /// Gates only the popup list; it is set by the CharSelect and GameOver handlers, and notices
    /// ignore it.
    /// </summary>
    bool isPopupActive;
    /// <summary>
    /// True from the moment PopupShow fills the top bar until NextPopupCheck clears it; only the
    /// popup branch waits on it.
    /// </summary>
    bool isShowing;
    /// <summary>
    /// Until this is true PopupShow returns at once, so anything queued earlier waits in its list.
    /// </summary>
    bool isStartPopup;

    GameState gameState;

    /// <summary>
    /// The controller UI's active state, saved when a selection dialog hides it, so ClickYes or
    /// ClickNo can put it back.
    /// </summary>
    bool isControllerActived;

    [Header("Public")]
    [SerializeField]
    Color positiveColor = Color.green;
    [SerializeField]
    Color negativeColor = Color.red;
    [SerializeField]
    Color highLightColor = Color.yellow;

    /// <summary>
    /// Popups queue here in arrival order; index 0 is the next one to show.
    /// </summary>
    List<PopupData> popupDataList = new List<PopupData>();
    /// <summary>
    /// Notices queue here in arrival order, and PopupShow prefers them over popups.
    /// </summary>
    List<PopupData> noticeDataList = new List<PopupData>();
    bool isNoticePositive = true;

    /// <summary>
    /// Refers to the same object that was taken from a list, so NextPopupCheck's Reset clears that
    /// entry's text and the duplicate checks stop matching it.
    /// </summary>
    PopupData currentShowingPopupData = new PopupData();
    public class PopupData
    {
        public string txt;
        public bool isPositive = true;
        public Color boxColor = Color.green;

        /// <summary>
        /// Puts back the field defaults; a null txt matches no text built by the queueing methods.
        /// </summary>
        public void Reset()
        {
            txt = null;
            isPositive = true;
            boxColor = Color.green;
        }
    }


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start() {

        HideSelectionPopup();
        isStartPopup = false;
        CancelInvoke();
        // The one-second delay lets other objects queue messages during startup; SetStartPopup
        // then shows the first of them.
        Invoke("SetStartPopup", 1f);
        // Each handler added here is removed in OnDestroy, so a destroyed manager receives no more
        // game events.
        GameEventManager.CharSelect += CharSelect;

        GameEventManager.GuideTraningStart += GuideTraningStart;
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
    }

    void OnDestroy() {
        GameEventManager.CharSelect -= CharSelect;
        GameEventManager.GuideTraningStart -= GuideTraningStart;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
    }

    void SetStartPopup()
    {
        isStartPopup = true;
        PopupShow();
    }

    void CharSelect()
    {
        gameState = GameState.CharacterSelect;
        // Popups queued before character select can appear from now on, but only once something
        // calls PopupShow or NextPopupCheck.
        isPopupActive = true;
        HideGuidePopup();
    }

    //guide

    void GuideTraningStart()
    {
        gameState = GameState.Traning;
        // Removes every pending Invoke on this object, including an unfinished SetStartPopup and
        // any step of the hint chain.
        CancelInvoke();
        // Because CancelInvoke may have just removed the pending SetStartPopup, it is scheduled
        // again when it has not yet run.
        if (!isStartPopup) Invoke("SetStartPopup", 1f);
        Invoke("ShowGuidePopupWelcomeTraning", 1f);
    }

    void GameStart()
    {
        gameState = GameState.Playing;
    }

    void GameOver()
    {
        gameState = GameState.GameOver;
        // Like CharSelect, this lets queued popups show from now on.
        isPopupActive = true;
    }

    public void PopupShow()
    {

        if (!isStartPopup)
        {
            return;
        }

        // Notices skip the isShowing test, so a new notice replaces whatever the top bar holds,
        // and the replaced entry is not queued again.
        if (noticeDataList.Count > 0)
        {
            PopupData pData = noticeDataList[0];
            currentShowingPopupData = pData;
            // Turning the group off first makes the SetActive(true) below a fresh activation even
            // when the bar is already visible.
            topBarPopupGroup.SetActive(false);
            isShowing = true;


            topBarPopupBox.color = pData.boxColor;

            topBarPopupTxt.text = pData.txt;

            // The entry is removed only after its text and color are copied to the UI, so
            // currentShowingPopupData stays the one reference to it.
            noticeDataList.RemoveAt(0);

            topBarPopupGroup.SetActive(true);

        }
        else if (!isShowing && isPopupActive && popupDataList.Count > 0)
        {
            topBarPopupGroup.SetActive(false);
            isShowing = true;
                       
            // For example, with isShowing false, isPopupActive true and two queued popups, the
            // first shows here and the second waits for NextPopupCheck.
            PopupData pData = popupDataList[0];
            currentShowingPopupData = pData;
            topBarPopupBox.color = pData.boxColor;            

            topBarPopupTxt.text = pData.txt;

            popupDataList.RemoveAt(0);

            topBarPopupGroup.SetActive(true);
        }
    }

    public void NextPopupCheck()
    {
        // Meant to be called when the bar is dismissed: it hides the bar and clears isShowing so
        // the popup branch of PopupShow can run.
        topBarPopupGroup.SetActive(false);
        isShowing = false;
        // Blanking the shown text lets the same message be queued again after it has been
        // dismissed.
        currentShowingPopupData.Reset();

        if (noticeDataList.Count > 0 || popupDataList.Count > 0)
        {
            PopupShow();
        }
    }


    

    //GET PopupDataList
    public void AddPopupListCustomText(string _txt, bool _isShowNow = false)
    {
        // A text that is already showing or already queued as a popup is dropped, and _isShowNow
        // is ignored.
        if (HasDuplicatePopup(_txt)) { return; }

        AddPopupData(_txt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void AddPopupListClearDifficultyLevel(bool _isShowNow = false)
    {
        // Only this first text goes through the duplicate check; the second text below is queued
        // whenever the first one is.
        string noticeTxt = LanguageManager.instance.GetLanguage("pop0033");
        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        noticeTxt = LanguageManager.instance.GetLanguage("pop0034");
        AddPopupData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void AddPopupListUnlockNormalDifficulty(bool _isShowNow = false) {

        string noticeTxt = LanguageManager.instance.GetLanguage("pop0001");
        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void AddPopupListUnlockHardDifficulty(bool _isShowNow = false) {

        string noticeTxt = LanguageManager.instance.GetLanguage("pop0002");
        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void AddPopupListUnlockHellDifficulty(bool _isShowNow = false) {

        string noticeTxt = LanguageManager.instance.GetLanguage("pop0003");
        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void AddPopupListUnlockInfernoDifficulty(bool _isShowNow = false) {
        string noticeTxt = LanguageManager.instance.GetLanguage("pop0004");
        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void AddPopupListUnlockNewCharacter(bool _isShowNow = false) {
        // The text is wrapped in a rich-text color tag, so the duplicate check compares the full
        // tagged string.
        string noticeTxt = "<color=" + Utility.ToRGBHex(highLightColor) + ">" + LanguageManager.instance.GetLanguage("pop0005") + "</color>";

        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void AddPopupListPlayedTutorial(bool _isShowNow = false) {
        string noticeTxt = "<color=" + Utility.ToRGBHex(positiveColor) + ">" + LanguageManager.instance.GetLanguage("pop0006") + "</color>";

        if (HasDuplicatePopup(noticeTxt)) { return; }

        AddPopupData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    //GET NoticeDataList
    public void ShowNoticeCustomText(string _txt, bool _isNoticePositive = false, bool _isShowNow = true)
    {
        // The tag color follows _isNoticePositive, and AddNoticeData gets the same flag for the
        // box color.
        string color;
        if (_isNoticePositive)
        {
            color = Utility.ToRGBHex(positiveColor);
        }
        else
        {
            color = Utility.ToRGBHex(negativeColor);
        }
        string noticeTxt = "<color=" + color + ">" + _txt + "</color>";

        // The check compares the tagged string, so ShowNoticeCustomText("X", true) and
        // ShowNoticeCustomText("X", false) build different strings and both get queued.
        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt, _isNoticePositive);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeNotReadyAdsAvailable(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0007") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        // AddNoticeData is called with its default of false, so the box uses negativeColor; the
        // notices after this one do the same.
        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeAdsSkiped(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0008") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeAdsFailed(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0009") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeNotEnoughtCoin(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0010") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeNotEnoughtKey(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0011") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeHaveAdditionalHp(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0012") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeNoHaveContinueGameChance(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">부활기회가 없습니다</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticeNoHaveAdditionalRewardsChance(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">추가보상 기회가 없습니다</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    //in-app purchase
    public void ShowNoticeAlreadyPurchased(bool _isShowNow = true)
    {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0029") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow)
        {
            PopupShow();
        }
    }

    public void ShowNoticePurchaseFailed(bool _isShowNow = true) {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0030") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void ShowNoticeRestorePurchaseSuccess(bool _isShowNow = true) {
        // The text tag uses positiveColor, but AddNoticeData still gets its default, so the box is
        // negativeColor.
        string noticeTxt = "<color=" + Utility.ToRGBHex(positiveColor) + ">" + LanguageManager.instance.GetLanguage("pop0031") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    public void ShowNoticeRestorePurchaseFail(bool _isShowNow = true) {
        string noticeTxt = "<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0032") + "</color>";

        if (HasDuplicateNotice(noticeTxt)) { return; }

        AddNoticeData(noticeTxt);

        if (_isShowNow) {
            PopupShow();
        }
    }

    

    public bool HasDuplicatePopup(string _txt)
    {
        // Both duplicate checks look at the shown entry first, so a text that is on screen matches
        // whichever list it came from.
        if (currentShowingPopupData.txt == _txt)
        {
            return true;
        }

        for (int i = 0; i < popupDataList.Count; i++)
        {
            if (popupDataList[i].txt == _txt)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans only the notice list, so the same text can sit in the popup list and the notice list
    /// at once.
    /// </summary>
    public bool HasDuplicateNotice(string _txt)
    {
        if (currentShowingPopupData.txt == _txt)
        {
            return true;
        }

        for (int i = 0; i < noticeDataList.Count; i++)
        {
            if (noticeDataList[i].txt == _txt)
            {
                return true;
            }
        }
        return false;
    }

    #region SELECT_POPUP
    public delegate void PopupEvent();
    public event PopupEvent ClickYesEvent;

    //click
    public void ClickYes()
    {
        // The controller is restored before the callback runs, so the callback sees the controller
        // state from before the dialog opened.
        if(controllerUI != null) controllerUI.SetActive(isControllerActived);
        if (ClickYesEvent != null)
        {
            ClickYesEvent();
        }
        // Clears ClickYesEvent only after the callback has run.
        HideSelectionPopup();
    }

    public void ClickNo()
    {
        // Hides the dialog and drops the callback without calling it.
        HideSelectionPopup();
        if(controllerUI != null) controllerUI.SetActive(isControllerActived);
    }

    //hide
    public void HideSelectionPopup()
    {
        selectionPopupGroup.SetActive(false);
        ClickYesEvent = null;
    }

    //Show
    public void ShowSelectionPopup(string _txt, bool _isNoticePositive, PopupEvent _callBackEvent)
    {
        if (controllerUI != null)
        {
            // activeInHierarchy also counts inactive parents, so the value saved is whether the
            // controller was actually visible.
            isControllerActived = controllerUI.activeInHierarchy;
            controllerUI.SetActive(false);
        }
        if (_isNoticePositive)
        {
            selectionPopupBox.color = positiveColor;
        }
        else
        {
            selectionPopupBox.color = negativeColor;
        }
        selectionPopupTxt.text = _txt;

        // Setting the event to null first leaves only the new callback, so one press of yes runs
        // one action.
        ClickYesEvent = null;
        ClickYesEvent += _callBackEvent;

        selectionPopupGroup.SetActive(true);
    }

    public bool IsSelectionPopupShowing()
    {
        // Reads the group's state in the hierarchy, which HideSelectionPopup and
        // ShowSelectionPopup set.
        return selectionPopupGroup.activeInHierarchy;
    }

    //event
    public void ShowSelectionPopupGameQuit()
    {
        ShowSelectionPopup(LanguageManager.instance.GetLanguage("pop0014"), false, GameManager.instance.GameQuit);
    }

    public void ShowSelectionPopupTestQuit()
    {
        ShowSelectionPopup(LanguageManager.instance.GetLanguage("pop0015"), false, GameManager.instance.CharSelect);
    }

    public void ShowSelectionPopupLocalUpdateCheck()
    {
        ShowSelectionPopup(LanguageManager.instance.GetLanguage("pop0016"), false, WebLinkManager.instance.OpenRateUs);
    }
    #endregion

    #region GUIDE_POPUP

    public void HideGuidePopup()
    {
        guidePopupGroup.SetActive(false);
    }

    public void ShowGuidePopup(string _txt, bool _isNoticePositive = false)
    {
        // Deactivating before reactivating lets a hint that is already open take new text and
        // color as a fresh activation.
        guidePopupGroup.SetActive(false);

        if (_isNoticePositive)
        {
            guidePopupTxt.color = positiveColor;
        }
        else
        {
            guidePopupTxt.color = negativeColor;
        }
        guidePopupTxt.text = _txt;

        guidePopupGroup.SetActive(true);
    }

    public void ShowGuidePopupWelcomeTraning()
    {
        // Each step of the hint chain checks for training first, so the chain stops once
        // GameStart, GameOver or CharSelect changes the state.
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0017"), true);
            // Cancelling before scheduling keeps a single pending step; for example, training
            // starts at 0s, the welcome shows at 1s, and the next three hints follow at 6s, 11s
            // and 16s.
            CancelInvoke();
            Invoke("ShowGuidePopupTraning", 5f);
        }

    }

    public void ShowGuidePopupTraning()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0018"), true);
            CancelInvoke();
            Invoke("ShowGuidePopupHowBullet", 5f);
        }

    }

    public void ShowGuidePopupHowBullet()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0019"), true);
            CancelInvoke();
            Invoke("ShowGuidePopupHowControll", 5f);
        }
    }

    /// <summary>
    /// The timed chain ends here; the hints after this one are shown only when other scripts call
    /// them.
    /// </summary>
    public void ShowGuidePopupHowControll()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0020"), true);
        }
    }

    public void ShowGuidePopupHitBullet()
    {
        if (gameState == GameState.Traning)
        {
            // The text carries its own negativeColor tag, while true gives the hint's base text
            // color positiveColor.
            ShowGuidePopup("<color=" + Utility.ToRGBHex(negativeColor) + ">" +LanguageManager.instance.GetLanguage("pop0021") + "</color>", true);
        }
    }

    public void ShowGuidePopupHitLaser()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup("<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0022") + "</color>", true);
        }
    }

    public void ShowGuidePopupEnemyTouch()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup("<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0023") + "</color>", true);
        }
    }

    public void ShowGuidePopupBossSpawn()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup("<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0024") + "</color>", true);
        }
    }

    public void ShowGuidePopupBossDead()
    {
        if (gameState == GameState.Traning)
        {
            // Its CancelInvoke drops any earlier chain step still pending, then a separate
            // four-second chain runs to the exit hint.
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0025"), true);
            CancelInvoke();
            Invoke("ShowGuidePopupBossDead2", 4f);
        }
    }

    public void ShowGuidePopupBossDead2()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0026"), true);
            CancelInvoke();
            Invoke("ShowGuidePopupExitTraning", 4f);
        }
    }

    public void ShowGuidePopupExitTraning()
    {
        if (gameState == GameState.Traning)
        {
            // Final step of the boss chain; it schedules nothing more.
            ShowGuidePopup(LanguageManager.instance.GetLanguage("pop0027"), true);
        }
    }

    public void ShowGuidePopupWallTouch()
    {
        if (gameState == GameState.Traning)
        {
            ShowGuidePopup("<color=" + Utility.ToRGBHex(negativeColor) + ">" + LanguageManager.instance.GetLanguage("pop0028") + "</color>", true);
        }
    }
    #endregion

    /// <summary>
    /// Popups default to positive, so entries from the popup methods get a positiveColor box.
    /// </summary>
    public void AddPopupData(string _txt, bool _isPositive = true)
    {
        PopupData popupData = new PopupData();
        popupData.txt = _txt;
        popupData.isPositive = _isPositive;
        // The box color is fixed when the entry is queued, so changing positiveColor or
        // negativeColor later does not affect entries already queued.
        popupData.boxColor = _isPositive ? positiveColor : negativeColor;

        popupDataList.Add(popupData);
    }

    /// <summary>
    /// Notices default to negative, so unless a caller passes true the box gets negativeColor.
    /// </summary>
    public void AddNoticeData(string _txt, bool _isPositive = false)
    {
        PopupData noticeData = new PopupData();
        noticeData.txt = _txt;
        noticeData.isPositive = _isPositive;
        // PopupShow copies this color to the top bar box when the entry reaches the head of its
        // list.
        noticeData.boxColor = _isPositive ? positiveColor : negativeColor;

        noticeDataList.Add(noticeData);
    }

}
