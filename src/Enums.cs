/*
 * Shared enumerations for game flow states, modes, difficulty, bullet kinds, hero classes,
 * purchase rules, languages, teams, boss skills, aiming targets and traps.
 */
namespace Assets.Scripts
{
    public enum GameState { CharacterSelect, Traning, DifficultySelect, Ready, Playing, Pause, ContinueAsk, GameOver, PVPCharacterSelect, PVPReady, PVPStart, PVPPlaying, PVPTimeOver }
    /// <summary>
    /// DefaultMode, Survival, PVE and TraditionalStandard all equal Normal (0), so comparisons
    /// treat them as one mode.
    /// </summary>
    public enum GameMode { Normal, PVP, DefaultMode = Normal, Survival = Normal, PVE = Normal, TraditionalStandard = Normal }
    /// <summary>
    /// Expert shares Hell's value 3, so a value set as Expert tests equal to Hell.
    /// </summary>
    public enum GameDifficulty { Easy, Normal, Hard, Hell, Inferno, Expert = Hell }
    public enum BulletType { Near, LockOn, NearFireworks, LockOnFireworks, Homing, Laser, Charm, Zicu }
    public enum HeroClass { Normal, Unique, Legend }
    public enum PurchaseCondition { Playable, PrizeAndInAppPurchase, OnlyInAppPurchase, Default = Playable }
    public enum Language { Korean, English, Chinese, Japanese }
    public enum Team { Player, Enemy }
    public enum PlayerTeam { PlayerTeam1, PlayerTeam2 }
    public enum BossPassiveSkill { Cloaking, Reflect, Dash }
    public enum AimingTarget { Player, Enemy, Boss }
    public enum TrapType { Explosion, Electro }
}

namespace Assets.Scripts.Managers { }
