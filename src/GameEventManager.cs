/// <summary>
/// A static publish-subscribe hub in which each Trigger method raises the event of the same name,
/// and the ?. check makes raising an event with no subscribers do nothing. Because the events are
/// static, handlers stay registered across scenes until removed with -=, whatever happens to the
/// objects that added them. Handlers run synchronously in the order they were added, on the
/// caller's thread, so an exception in one stops the rest from running.
/// </summary>
public static class GameEventManager
{
    public static event System.Action CharSelect, GuideTraningStart, TraningStart, DifficultySelect, GameReady, GameStart, GamePause, GameResume,
        GameContinueAsk, GameContinue, GameOver, SetLevel, LanguageChange, PVPCharSelect, PVPReady, PVPStart, PVPTimeOver;

    public static void TriggerCharSelect() { CharSelect?.Invoke(); }
    public static void TriggerGuideTraningStart() { GuideTraningStart?.Invoke(); }
    public static void TriggerTraningStart() { TraningStart?.Invoke(); }
    public static void TriggerDifficultySelect() { DifficultySelect?.Invoke(); }
    public static void TriggerGameReady() { GameReady?.Invoke(); }
    public static void TriggerGameStart() { GameStart?.Invoke(); }
    public static void TriggerGamePause() { GamePause?.Invoke(); }
    public static void TriggerGameResume() { GameResume?.Invoke(); }
    public static void TriggerGameContinueAsk() { GameContinueAsk?.Invoke(); }
    public static void TriggerGameContinue() { GameContinue?.Invoke(); }
    public static void TriggerGameOver() { GameOver?.Invoke(); }
    public static void TriggerSetLevel() { SetLevel?.Invoke(); }
    public static void TriggerLanguageChange() { LanguageChange?.Invoke(); }
    public static void TriggerPVPCharSelect() { PVPCharSelect?.Invoke(); }
    public static void TriggerPVPReady() { PVPReady?.Invoke(); }
    public static void TriggerPVPStart() { PVPStart?.Invoke(); }
    public static void TriggerPVPTimeOver() { PVPTimeOver?.Invoke(); }
}
