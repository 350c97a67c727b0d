/*
 * Switches the game's UI panels in response to game-flow events and the Android back key. Start
 * subscribes a handler to each GameEventManager event and OnDestroy removes them. Each handler
 * calls one layout method that turns every layout panel on or off for that state, while pause,
 * resume and the menu toggle only a few panels over the current layout. The continue-ask and
 * game-over layouts reveal their final panel through a two-second Invoke, and SetPlayBtnGroup and
 * SetPVPBtnGroup pick the visible play buttons from the selected character's unlock state and
 * purchase condition.
 */
using UnityEngine;
using Assets.Scripts;

public class UIManager : MonoBehaviour {
  public static UIManager instance = null;

  /// <summary>
  /// Set to true only at the end of Start, after the subscriptions and the initial empty layout, so
  /// code that polls it sees the UI already prepared.
  /// </summary>
  public static bool isReady = false;
  /// <summary>
  /// When isAndroidBackTouchCheck is true, Update treats Escape on Android, which the back button
  /// raises, as a back navigation.
  /// </summary>
  [Header("Init")]
  [SerializeField] private bool isAndroidBackTouchCheck;
  [Header("UI")]
  [SerializeField] private GameObject debugUI;
  [SerializeField] private GameObject mainUI;
  [SerializeField] private GameObject dataDisplayUI;
  [SerializeField] private GameObject characterSelectUI;
  [SerializeField] private GameObject difficultySelectUI;
  [SerializeField] private GameObject controllerUI;
  [SerializeField] private GameObject menuUI;
  [SerializeField] private GameObject playGameUI;
  [SerializeField] private GameObject playGameDataUI;
  [SerializeField] private GameObject continueAskUI;
  [SerializeField] private GameObject pauseMenuUI;
  [SerializeField] private GameObject gameOverUI;
  [SerializeField] private GameObject traningUI;

  [Header("Character Select Play Button Group")]
  [SerializeField] private GameObject playBtnGroupPlayable;
  [SerializeField] private GameObject playBtnGroupNprizeAndInAppPurchase;
  [SerializeField] private GameObject playBtnGroupSprizeAndInAppPurchase;
  [SerializeField] private GameObject playBtnGroupNSprizeAndInAppPurchase;
  [SerializeField] private GameObject playBtnGroupOnlyInAppPurchase;
  [SerializeField] private GameObject playBtnGroupMission;

  [Header("Character Select PVP Button Group")]
  [SerializeField] private GameObject pvpBtnGroupPlayable;

  private void Start() {
    GameEventManager.CharSelect += CharSelect;
    GameEventManager.GuideTraningStart += GuideTraningStart;
    GameEventManager.TraningStart += TraningStart;

    GameEventManager.DifficultySelect += DifficultySelect;

    GameEventManager.GameReady += GameReady;
    GameEventManager.GameStart += GameStart;
    GameEventManager.GamePause += GamePause;
    GameEventManager.GameResume += GameResume;
    GameEventManager.GameContinueAsk += GameContinueAsk;
    GameEventManager.GameContinue += GameContinue;
    GameEventManager.GameOver += GameOver;

    GameEventManager.PVPCharSelect += PVPCharSelect;
    GameEventManager.PVPReady += PVPReady;
    GameEventManager.PVPStart += PVPStart;
    GameEventManager.PVPTimeOver += PVPTimeOver;

    // Hidden here because SetEmptyUI leaves the pause menu untouched.
    if (pauseMenuUI != null) { pauseMenuUI.SetActive(false); }

    // The debug panel follows the game manager's debug flag, and no layout method changes it
    // afterwards.
    if (debugUI != null) { debugUI.SetActive(GameManager.instance.GetIsDebugMode()); }

    SetEmptyUI();
    isReady = true;
  }

  /// <summary>
  /// Static events keep references to their handlers, so without these removals a destroyed
  /// UIManager would still be called on later events.
  /// </summary>
  void OnDestroy() {
    GameEventManager.CharSelect -= CharSelect;
    GameEventManager.GuideTraningStart -= GuideTraningStart;
    GameEventManager.TraningStart -= TraningStart;
    GameEventManager.DifficultySelect -= DifficultySelect;
    GameEventManager.GameReady -= GameReady;
    GameEventManager.GameStart -= GameStart;
    GameEventManager.GamePause -= GamePause;
    GameEventManager.GameResume -= GameResume;
    GameEventManager.GameContinueAsk -= GameContinueAsk;
    GameEventManager.GameContinue -= GameContinue;
    GameEventManager.GameOver -= GameOver;
    GameEventManager.PVPCharSelect -= PVPCharSelect;
    GameEventManager.PVPReady -= PVPReady;
    GameEventManager.PVPStart -= PVPStart;
    GameEventManager.PVPTimeOver -= PVPTimeOver;
  }

  /// <summary>
  /// A showing selection popup takes the back key first and is answered as No; otherwise the first
  /// active panel in this chain decides the action.
  /// </summary>
  private void Update() {
    if (Application.platform == RuntimePlatform.Android &&
      isAndroidBackTouchCheck &&
      Input.GetKeyDown(KeyCode.Escape)) {
      if (PopupManager.instance.IsSelectionPopupShowing()) {
        PopupManager.instance.ClickNo();
      }
      else {
        if (characterSelectUI.activeInHierarchy) {
          PopupManager.instance.ShowSelectionPopupGameQuit();
        }
        else if (menuUI.activeInHierarchy) {
          // Closing the menu through HideMenuUI also restores the matching selection panel.
          HideMenuUI();
        }
        else if (difficultySelectUI.activeInHierarchy) {
          GameManager.instance.CharSelect();
        }
        else if (pauseMenuUI.activeInHierarchy) {
          // Checked before the play panel because GamePause leaves playGameUI active; in the other
          // order back would pause again instead of resuming.
          GameManager.instance.ResumeGame();
        }
        else if (playGameUI.activeInHierarchy) {
          // Also reached in the continue-ask layout, which keeps playGameUI active.
          GameManager.instance.PauseGame();
        }
        else if (gameOverUI.activeInHierarchy) {
          // SetGameOverUI hides playGameUI, so until the delayed game-over panel appears this
          // chain finds no play panel to pause.
          PopupManager.instance.ShowSelectionPopupGameQuit();
        }
      }
    }
  }

  //------------------------------------------------------------------------

  private void CharSelect() {
    // Character selection and PVP character selection share this main layout, and PVP start and
    // time-over also reuse the play and game-over layouts.
    SetMainUI();
  }

  private void GuideTraningStart() {
    SetTraningPlayUI();
  }

  private void TraningStart() {
    SetTraningPlayUI();
  }

  private void DifficultySelect() {
    SetDifficultySelectUI();
  }

  /// <summary>
  /// Empty handler, so the GameReady event leaves the panels as they are.
  /// </summary>
  private void GameReady() {

  }

  private void GameStart() {
    SetGamePlayUI();
  }

  /// <summary>
  /// Only the pause menu and controller change, so the play panels stay active alongside the pause
  /// menu.
  /// </summary>
  private void GamePause() {
    if (pauseMenuUI != null) {
      pauseMenuUI.SetActive(true);
    }

    if (controllerUI != null) {
      controllerUI.SetActive(false);
    }
  }

  private void GameResume() {
    if (pauseMenuUI != null) {
      pauseMenuUI.SetActive(false);
    }
    
    if (controllerUI != null) {
      controllerUI.SetActive(true);
    }
  }

  private void GameContinueAsk() {
    SetGameContinueAskUI();
  }

  private void GameContinue() {
    SetGamePlayUI();
  }

  private void GameOver() {
    SetGameOverUI();
  }

  //------------------------------------------------------------------------

  private void PVPCharSelect() {
    SetMainUI();
  }

  private void PVPReady() {

  }

  private void PVPStart() {
    SetGamePlayUI();
  }

  private void PVPTimeOver() {
    SetGameOverUI();
  }

  //------------------------------------------------------------------------

  public void SetEmptyUI() {
    // Hides every layout panel, leaving pauseMenuUI and debugUI as they are.
    if (mainUI != null) { mainUI.SetActive(false); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(false); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(false); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(false); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(false); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }
    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(false); }
  }

  /// <summary>
  /// The only layout method that also hides the pause menu, so returning to selection from a paused
  /// game does not leave it open.
  /// </summary>
  public void SetMainUI() {
    if (pauseMenuUI != null) { pauseMenuUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(false); }

    if (mainUI != null) { mainUI.SetActive(true); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(true); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(true); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(false); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(false); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(false); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }
    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(false); }
  }

  /// <summary>
  /// Training shows the controller, the play panel and the training panel, but hides the play data
  /// panel that the normal play layout shows.
  /// </summary>
  public void SetTraningPlayUI() {
    if (mainUI != null) { mainUI.SetActive(false); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(false); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(true); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(true); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(false); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }
    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(true); }
  }

  /// <summary>
  /// The main and data panels stay up, with difficulty selection taking the place of character
  /// selection.
  /// </summary>
  public void SetDifficultySelectUI() {
    if (mainUI != null) { mainUI.SetActive(true); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(true); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(true); }
    if (controllerUI != null) { controllerUI.SetActive(false); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(false); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(false); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }
    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(false); }
  }

  /// <summary>
  /// Normal play layout, which shows both play panels and the controller and hides the selection
  /// panels.
  /// </summary>
  public void SetGamePlayUI() {
    if (mainUI != null) { mainUI.SetActive(false); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(true); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(true); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(true); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(true); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }
    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(false); }
  }

  public void SetGameContinueAskUI() {
    if (mainUI != null) { mainUI.SetActive(false); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(true); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    // The controller is hidden while both play panels stay up, so the play view remains but its
    // controls disappear.
    if (controllerUI != null) { controllerUI.SetActive(false); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(true); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(true); }

    // CancelInvoke with no arguments cancels every pending Invoke on this component, so a delayed
    // game-over panel from an earlier call cannot appear over this layout; the continue prompt
    // follows two seconds later.
    CancelInvoke();
    Invoke(nameof(ShowContinueAskUI), 2.0f);

    if (gameOverUI != null) { gameOverUI.SetActive(false); }
    if (traningUI != null) { traningUI.SetActive(false); }
  }

  private void ShowContinueAskUI() {
    if (continueAskUI != null) { continueAskUI.SetActive(true); }
  }

  public void SetGameOverUI() {
    if (mainUI != null) { mainUI.SetActive(false); }
    if (dataDisplayUI != null) { dataDisplayUI.SetActive(true); }
    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }
    if (controllerUI != null) { controllerUI.SetActive(false); }
    if (menuUI != null) { menuUI.SetActive(false); }
    if (playGameUI != null) { playGameUI.SetActive(false); }
    if (playGameDataUI != null) { playGameDataUI.SetActive(true); }
    if (continueAskUI != null) { continueAskUI.SetActive(false); }

    // Same delayed pattern as the continue-ask layout: any pending continue prompt is cancelled,
    // and the result panel appears two seconds later after playGameUI is already hidden.
    CancelInvoke();
    Invoke(nameof(ShowGameOverResultUI), 2.0f);

    if (traningUI != null) { traningUI.SetActive(false); }
  }

  private void ShowGameOverResultUI() {
    if (gameOverUI != null) { gameOverUI.SetActive(true); }

    // PopupShow runs only when the result panel appears, two seconds after the game-over layout.
    PopupManager.instance.PopupShow();
  }

  /// <summary>
  /// Opens the menu over the selection screen by hiding both selection panels, and clears the play
  /// ground only when menuUI is assigned.
  /// </summary>
  public void ShowMenuUI() {
    if (menuUI != null) {
      menuUI.SetActive(true);
      GameManager.instance.PlayGroundClear();
    }

    if (characterSelectUI != null) { characterSelectUI.SetActive(false); }
    if (difficultySelectUI != null) { difficultySelectUI.SetActive(false); }

    // The drag threshold is turned off while the menu is open, and HideMenuUI turns it back on.
    GameManager.instance.SetDragThreshold(false);
  }

  public void HideMenuUI() {
    if (menuUI != null) {
      menuUI.SetActive(false);
      GameManager.instance.CharacterPreview();
    }

    // Restores whichever selection panel matches the current game state; in any other state
    // neither is reshown, though the drag threshold is still turned back on.
    if (GameManager.gameState == GameState.CharacterSelect) {
      if (characterSelectUI != null) { characterSelectUI.SetActive(true); }
    }
    else if (GameManager.gameState == GameState.DifficultySelect) {
      if (difficultySelectUI != null) { difficultySelectUI.SetActive(true); }
    }
    GameManager.instance.SetDragThreshold(true);
  }

  //------------------------------------------------------------------------

  public void SetPlayBtnGroup() {
    // Nothing changes unless all six groups are assigned; when they are, exactly one group ends up
    // active.
    if (playBtnGroupPlayable != null && playBtnGroupNprizeAndInAppPurchase != null && playBtnGroupSprizeAndInAppPurchase != null && playBtnGroupNSprizeAndInAppPurchase != null && playBtnGroupOnlyInAppPurchase != null && playBtnGroupMission != null) {

      // The selected character is looked up by the index GameManager currently holds.
      Player targetChar = GameManager.instance.GetCharacterInListAsIndexNumber(GameManager.instance.GetCharacterIndexNum());

      // An unlocked character counts as playable whatever its purchase condition, because this
      // test runs before every other branch.
      if (DataManager.instance.HasUnlockIndexName(targetChar.GetIndexName()) || targetChar.GetPurchaseCondition() == PurchaseCondition.Playable) {
        // 무조건 플레이 가능 캐릭터
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        // Each branch first hides all six groups and then shows one, so only one stays visible
        // whatever was showing before.
        playBtnGroupPlayable.SetActive(true);
      }
      else if (targetChar.GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase && targetChar.GetHeroClass() == HeroClass.Normal) {
        // 보상 or 결제
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        playBtnGroupNprizeAndInAppPurchase.SetActive(true);
      }
      else if (targetChar.GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase && targetChar.GetHeroClass() == HeroClass.Unique) {
        // 보상 or 결제
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        // Unique maps to the NS group and Legend to the S group, so a locked PrizeAndInAppPurchase
        // character of class Unique shows playBtnGroupNSprizeAndInAppPurchase.
        playBtnGroupNSprizeAndInAppPurchase.SetActive(true);
      }
      else if (targetChar.GetPurchaseCondition() == PurchaseCondition.PrizeAndInAppPurchase && targetChar.GetHeroClass() == HeroClass.Legend) {
        // 보상 or 결제
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        playBtnGroupSprizeAndInAppPurchase.SetActive(true);
      }
      else if (targetChar.GetPurchaseCondition() == PurchaseCondition.OnlyInAppPurchase) {
        // 결제
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        playBtnGroupOnlyInAppPurchase.SetActive(true);
      }
      else {
        // 업적
        playBtnGroupPlayable.SetActive(false);
        playBtnGroupNprizeAndInAppPurchase.SetActive(false);
        playBtnGroupSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupNSprizeAndInAppPurchase.SetActive(false);
        playBtnGroupOnlyInAppPurchase.SetActive(false);
        playBtnGroupMission.SetActive(false);

        // Reached for any purchase condition other than Playable, PrizeAndInAppPurchase and
        // OnlyInAppPurchase, and for prize-and-purchase characters whose class is not Normal,
        // Unique or Legend.
        playBtnGroupMission.SetActive(true);
      }
    }
  }

  public void SetPVPBtnGroup() {
    // PVP has a single group, shown for an unlocked or always-playable character, hidden
    // otherwise, and left untouched when it is unassigned.
    if (pvpBtnGroupPlayable != null) {

      Player targetChar = GameManager.instance.GetCharacterInListAsIndexNumber(GameManager.instance.GetCharacterIndexNum());

      if (DataManager.instance.HasUnlockIndexName(targetChar.GetIndexName()) || targetChar.GetPurchaseCondition() == PurchaseCondition.Playable) {
        // 무조건 플레이 가능 캐릭터
        pvpBtnGroupPlayable.SetActive(true);
      }
      else {
        pvpBtnGroupPlayable.SetActive(false);
      }
    }
  }
}
