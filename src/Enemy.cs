/*
 * A pooled enemy that circles the world origin, fires at the first player on a random timer and
 * returns itself to the object pool when it dies. Each time it comes out of the pool, OnEnable
 * reloads its level and hp from GameManager; StartSpawnAnimation must then be called to set the
 * mode and radius and to start moving and shooting. Update drives both the motion and the firing.
 * The mix of bullet types widens as the level passes the difficulty thresholds. Global game events
 * turn shooting on or off, or kill every active enemy. Death rolls a coin drop, adds kill count
 * and score, and plays effects.
 */
using UnityEngine;
using Assets.Scripts;

[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : MonoBehaviour
{
  [Header("Stat Set")]
  [SerializeField] private bool isDummy; // 연출용 가짜 적
  /// <summary>
  /// Overwritten from GameManager in OnEnable. It scales max hp and coin chance, and it picks the
  /// bullet tier by comparison with difficultyLevels.
  /// </summary>
  [SerializeField] private int level = 1;
  /// <summary>
  /// Only used to shorten the shooting interval in SetNextShootingTime.
  /// </summary>
  [SerializeField] private int displayLevel = 1;
  [SerializeField] private float moveSpeed = 0.8f;
  /// <summary>
  /// SetMoveSpeed picks from x up to y plus 0.1. A negative result makes the enemy travel the
  /// circle in the opposite direction.
  /// </summary>
  [SerializeField] private Vector2 moveSpeedRange = new Vector2(-1f, 1f);
  [SerializeField] private int defaultMaxHp = 1;
  [SerializeField] private int scorePerHp = 1;
  /// <summary>
  /// A percentage, compared in Dead against a roll from 0 to 100.1.
  /// </summary>
  [SerializeField, Range(0f, 100f)] private float defaultCoinDropProb = 5f;
  [SerializeField] private int defaultCoinDropCount = 1;
  [SerializeField] private float moveCircleWidth = 1f;
  [SerializeField] private float moveCircleHeight = 1f;
  [SerializeField] private Vector2 shootIntervalTimeMinMax = new Vector2(3f, 5f); // 슈팅 간격 기본 시간 만 3~5초
  [SerializeField] private Vector2 shootIntervalTimeMinRange = new Vector2(2f, 3f); // 슈팅 간격 시간은 계산에 의해 2~3초
  [SerializeField] private Vector2 shootIntervalTimeMaxRange = new Vector2(3f, 5f); // 슈팅 간격 시간은 계산에 의해 3~5초
  [SerializeField] private Vector2 normalBulletSpeedRange = new Vector2(0.8f, 1.5f);
  [SerializeField] private Vector2 fireworkBulletSpeedRange = new Vector2(0.8f, 1.5f);
  [SerializeField] private Vector2 homingBulletSpeedRange = new Vector2(0.5f, 1f);
  [SerializeField] private Color defaultBodyColor = Color.white;
  /// <summary>
  /// Applied to every body sprite for 0.1 s after a hit that does not kill.
  /// </summary>
  [SerializeField] private Color demageBodyColor = Color.red;
  /// <summary>
  /// Parented to the enemy while it is alive and detached in Dead, so the effect stays where the
  /// enemy died after the enemy is pooled.
  /// </summary>
  [SerializeField] private GameObject destroyEffectObj;
  /// <summary>
  /// A single object that is reused and moved to the point of each hit.
  /// </summary>
  [SerializeField] private GameObject bulletDestroyEffectObj;
  [Header("Sprite Set")]
  [SerializeField] private SpriteRenderer[] sprRnders; // 몸체 스프라이트
  [SerializeField] private SpriteRenderer guageRnder; // 체력바
  [SerializeField] private Color defaultGuageColor = Color.yellow;
  [SerializeField] private Color defaultGuageBackgroundColor = Color.black;
  private bool isShooting;
  private bool isPvpMode;
  /// <summary>
  /// Cleared and then set again by StartSpawnAnimation. Update only moves the enemy while it is
  /// true.
  /// </summary>
  private bool isCircularMovement = true; // 원형 움직임
  private int hp;
  private int maxHp;
  /// <summary>
  /// The angle in radians around the ellipse, not a clock time.
  /// </summary>
  private float moveTimeCounter;
  private float nextShootingTime;
  private Player player;
  /// <summary>
  /// Level thresholds indexed by casting GameDifficulty to int. Update needs this array before its
  /// first bullet type pick.
  /// </summary>
  private int[] difficultyLevels;

  void Start()
  {
    GameEventManager.TraningStart += TraningStart;
    GameEventManager.GameReady += GameReady;
    GameEventManager.GameStart += GameStart;
    GameEventManager.SetLevel += SetLevel;
    GameEventManager.GameContinue += GameContinue;
    GameEventManager.GameOver += GameOver;

    difficultyLevels = GameManager.instance.GetDifficultyLevels();
  }

  /// <summary>
  /// The events are static, so the handlers must be removed here or the events would keep calling a
  /// destroyed enemy.
  /// </summary>
  void OnDestroy()
  {
    GameEventManager.TraningStart -= TraningStart;
    GameEventManager.GameReady -= GameReady;
    GameEventManager.GameStart -= GameStart;
    GameEventManager.SetLevel -= SetLevel;
    GameEventManager.GameContinue -= GameContinue;
    GameEventManager.GameOver -= GameOver;
  }

  void Update()
  {
    if (isCircularMovement)
    {
      // The angle grows by speed times the enemy time scale times the frame delta. With moveSpeed
      // 0.8 and a time scale of 1, one full turn of 2π takes about 7.9 s.
      moveTimeCounter += moveSpeed * TimeManager.instance.GetEnemyLifeTime() * Time.deltaTime;
      float x = Mathf.Cos(moveTimeCounter) * moveCircleWidth;
      float y = Mathf.Sin(moveTimeCounter) * moveCircleHeight;
      transform.position = new Vector3(x, y, transform.position.z);
    }

    if (isShooting && nextShootingTime < Time.time)
    {
      BulletType bulletType;
      // The tiers are checked from highest to lowest, so the first threshold the level meets
      // decides the type. Dummies always fall to the last tier. The lower tiers draw enum values
      // from 0 up to a cap, so they depend on the order in which BulletType is declared.
      if (!isDummy && level >= difficultyLevels[(int)GameDifficulty.Expert])
      {
        // The integer Random.Range excludes its upper bound, so this draws an index below the
        // count of enum names.
        bulletType = (BulletType)UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(BulletType)).Length);
      }
      else if (!isDummy && level >= difficultyLevels[(int)GameDifficulty.Hard])
      {
        bulletType = (BulletType)UnityEngine.Random.Range(0, (int)BulletType.Homing + 1);
      }
      else if (!isDummy && level >= difficultyLevels[(int)GameDifficulty.Normal])
      {
        bulletType = (BulletType)UnityEngine.Random.Range(0, (int)BulletType.LockOnFireworks + 1);
      }
      else
      {
        bulletType = (BulletType)UnityEngine.Random.Range(0, (int)BulletType.LockOn + 1);
      }

      Shoot(bulletType);

      if (isPvpMode)
      {
        // PvP uses a fixed 10 s gap instead of the level-based interval.
        SetNextShootingTime(10f);
      }
      else
      {
        SetNextShootingTime();
      }
    }
  }

  void OnTriggerEnter2D(Collider2D _col)
  {
    // In PvP mode the enemy ignores every hit.
    if (!isPvpMode)
    {
      if (_col.CompareTag("Bullet"))
      {
        Bullet bullet = _col.GetComponent<Bullet>();

        // Bullets from the enemy team pass through without effect.
        if (bullet.GetTeam() != Team.Enemy)
        {
          // The effect is deactivated and then reactivated, so it re-enables at the new position
          // even if it was still active from an earlier hit.
          bulletDestroyEffectObj.SetActive(false);
          bulletDestroyEffectObj.transform.position = bullet.transform.position;
          bulletDestroyEffectObj.SetActive(true);
          CombatTextManager.instance.Show(bullet.GetPower().ToString(), bullet.transform.position);

          Damage(bullet.GetPower());

          // The bullet is used up here, while the charm branch below leaves the charm active.
          bullet.DestroySelf();
        }
      }
      else if (_col.CompareTag("Charm"))
      {
        Bullet bullet = _col.GetComponent<Bullet>();

        if (bullet.GetTeam() != Team.Enemy)
        {
          bulletDestroyEffectObj.SetActive(false);
          bulletDestroyEffectObj.transform.position = bullet.transform.position;
          bulletDestroyEffectObj.SetActive(true);
          CombatTextManager.instance.Show(bullet.GetPower().ToString(), bullet.transform.position);

          Damage(bullet.GetPower());
        }
      }
    }
  }

  void OnEnable()
  {
    // Paired with the decrement in OnDisable, so the pool's count follows the enemies that are
    // enabled.
    ObjectPoolManager.instance.ModificationActiveEnemyCount(1);

    if (destroyEffectObj != null)
    {
      // Takes back the death effect that Dead detached, and hides it until the next death.
      destroyEffectObj.transform.position = transform.position;
      destroyEffectObj.transform.parent = transform;
      destroyEffectObj.SetActive(false);
    }

    level = GameManager.instance.GetLevel();
    displayLevel = GameManager.instance.GetDisplayLevel();

    if (isDummy)
    {
      maxHp = 1;
      hp = 1;
    }
    else
    {
      // For example, defaultMaxHp 1 at level 5 gives 5 hp.
      maxHp = defaultMaxHp * level;
      hp = defaultMaxHp * level;
    }

    SetHpGuageColor();
    HpGuageDisplay();
    SetMoveSpeed();
  }

  void OnDisable()
  {
    ObjectPoolManager.instance.ModificationActiveEnemyCount(-1);
  }

  void TraningStart()
  {
    isShooting = true;
  }

  void GameReady()
  {
    isShooting = false;
  }

  void GameStart()
  {
    isShooting = true;
  }

  void SetLevel()
  {
    // A level change clears every active enemy, except when the display level is 1.
    if (GameManager.instance.GetDisplayLevel() > 1 && gameObject.activeInHierarchy)
    {
      Dead();
    }
  }

  void GameContinue()
  {
    if (gameObject.activeInHierarchy)
    {
      Dead();
    }
  }

  void GameOver()
  {
    isShooting = false;
  }

  public void StartSpawnAnimation(float _moveTimeCounter = -1f)
  {
    // The mode is read again at every spawn, and Shoot, SetMoveSpeed and OnTriggerEnter2D branch
    // on it.
    isPvpMode = GameManager.instance.GetGameMode() == GameMode.PVP;
    isCircularMovement = false;

    if (_moveTimeCounter < 0)
    {
      // A random start angle from 0 to 6.6 rad, a little more than one full turn.
      moveTimeCounter = UnityEngine.Random.Range(0f, 6.6f);
    }
    else
    {
      moveTimeCounter = _moveTimeCounter;
    }

    // Both radii take the stage radius width, so the path is a circle.
    moveCircleWidth = GameManager.instance.GetPlayStageRadiusWidth();
    moveCircleHeight = GameManager.instance.GetPlayStageRadiusWidth();

    StartCircularMovement();
    StartShootingTimer();
  }

  public void StartCircularMovement()
  {
    isCircularMovement = true;
  }

  public void StopCircularMovement()
  {
    isCircularMovement = false;
  }

  public void StartShootingTimer()
  {
    // The first shot comes 1 s after the timer starts. After that, Update schedules each next
    // shot.
    SetNextShootingTime(1f);
    isShooting = true;
  }

  public void StopShootingTimer()
  {
    isShooting = false;
  }

  void SetHpGuageColor()
  {
    defaultGuageColor = GameManager.instance.GetGameDifficultyColor();
    guageRnder.color = defaultGuageColor;
    guageRnder.material.SetColor("_BarColor", defaultGuageColor);
  }

  void HpGuageDisplay()
  {
    // For example, 3 hp out of 5 gives a fill of 0.6.
    float fillAmount = (float)hp / maxHp;

    guageRnder.material.SetFloat("_Fill", fillAmount);
  }

  public void SetMoveSpeed(float _moveSpeed = 0)
  {
    if (isPvpMode)
    {
      moveSpeed = 1f;
    }
    else if (_moveSpeed != 0)
    {
      moveSpeed = _moveSpeed;
    }
    else
    {
      // The float Random.Range includes both ends, so the upper end is y plus 0.1.
      moveSpeed = UnityEngine.Random.Range(moveSpeedRange.x, moveSpeedRange.y + 0.1f);
    }
  }

  public void SetNextShootingTime(float _time = 0f)
  {
    if (_time > 0)
    {
      nextShootingTime = Time.time + _time;
    }
    else
    {
      // Each display level above 1 takes 1 s off both ends, clamped. Level 1 gives min
      // clamp(3,2,3)=3 and max clamp(5,3,5)=5, so 3 to 5 s. Level 3 gives min clamp(1,2,3)=2 and
      // max clamp(3,3,5)=3, so 2 to 3 s, and the interval stays there at higher levels.
      float minTime = Mathf.Clamp((shootIntervalTimeMinMax.x) - (displayLevel - 1), shootIntervalTimeMinRange.x, shootIntervalTimeMinRange.y);
      float maxTime = Mathf.Clamp((shootIntervalTimeMinMax.y) - (displayLevel - 1), shootIntervalTimeMaxRange.x, shootIntervalTimeMaxRange.y);

      nextShootingTime = Time.time + UnityEngine.Random.Range(minTime, maxTime);
    }
  }

  public void Shoot(BulletType _bulletType = BulletType.Near)
  {
    // A random offset up to 2 units. It scatters the Near types around the player and sets the PvP
    // aim point.
    Vector2 randomValue = UnityEngine.Random.insideUnitCircle * 2;

    if (isPvpMode)
    {
      // When the pool returns null, the shot is skipped.
      Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

      if (bullet != null)
      {
        bullet.transform.position = transform.position;
        // PvP shots go at speed 4 toward a random point within 2 units of the world origin, not at
        // a player.
        bullet.SetBullet(Team.Enemy, BulletType.Near, 0, true, PlayerTeam.PlayerTeam1, true);
        bullet.TargetPositionShot(randomValue, 4f);
        bullet.gameObject.SetActive(true);
      }
    }
    else
    {
      // The player is cached on first use and reused for all later shots.
      if (player == null)
      {
        player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
      }

      Vector2 playerPosition = player.transform.position;

      // The Near types aim at the offset point, and the LockOn types aim at the player's exact
      // position. Firework types use their own speed range.
      if (_bulletType == BulletType.Near)
      {
        Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

        if (bullet != null)
        {
          bullet.transform.position = transform.position;
          bullet.SetBullet(Team.Enemy, _bulletType, 0, true, PlayerTeam.PlayerTeam1);
          bullet.TargetPositionShot(new Vector2(playerPosition.x + randomValue.x, playerPosition.y + randomValue.y), UnityEngine.Random.Range(normalBulletSpeedRange.x, normalBulletSpeedRange.y + 0.1f));
          bullet.gameObject.SetActive(true);
        }
      }
      else if (_bulletType == BulletType.LockOn)
      {
        Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

        if (bullet != null)
        {
          bullet.transform.position = transform.position;
          bullet.SetBullet(Team.Enemy, _bulletType, 0, true, PlayerTeam.PlayerTeam1);
          bullet.TargetPositionShot(playerPosition, UnityEngine.Random.Range(normalBulletSpeedRange.x, normalBulletSpeedRange.y + 0.1f));
          bullet.gameObject.SetActive(true);
        }
      }
      else if (_bulletType == BulletType.NearFireworks)
      {
        Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

        if (bullet != null)
        {
          bullet.transform.position = transform.position;
          bullet.SetBullet(Team.Enemy, _bulletType, 0, true, PlayerTeam.PlayerTeam1);
          bullet.TargetPositionShot(new Vector2(playerPosition.x + randomValue.x, playerPosition.y + randomValue.y), UnityEngine.Random.Range(fireworkBulletSpeedRange.x, fireworkBulletSpeedRange.y + 0.1f));
          bullet.gameObject.SetActive(true);
        }
      }
      else if (_bulletType == BulletType.LockOnFireworks)
      {
        Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

        if (bullet != null)
        {
          bullet.transform.position = transform.position;
          bullet.SetBullet(Team.Enemy, _bulletType, 0, true, PlayerTeam.PlayerTeam1);
          bullet.TargetPositionShot(playerPosition, UnityEngine.Random.Range(fireworkBulletSpeedRange.x, fireworkBulletSpeedRange.y + 0.1f));
          bullet.gameObject.SetActive(true);
        }
      }
      else if (_bulletType == BulletType.Homing)
      {
        Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

        if (bullet != null)
        {
          bullet.transform.position = transform.position;
          bullet.SetBullet(Team.Enemy, _bulletType, 0, true, PlayerTeam.PlayerTeam1);
          // A homing bullet is given the player's transform rather than a fixed point.
          bullet.HomingShot(player.transform, UnityEngine.Random.Range(homingBulletSpeedRange.x, homingBulletSpeedRange.y + 0.1f));
          bullet.gameObject.SetActive(true);
        }
      }
      else if (_bulletType == BulletType.Laser)
      {
        // Lasers come from a separate pool and aim at the player's position at the moment of
        // firing.
        LaserAim laser = ObjectPoolManager.instance.GetPooledLaserAim(false);

        if (laser != null)
        {
          laser.transform.position = transform.position;
          laser.SetLaser(Team.Enemy, 0);
          laser.TargetPositionShot(player.transform.position);
          laser.gameObject.SetActive(true);
        }
      }
    }
  }

  void SetDefaultBodyColor()
  {
    for (int i = 0; i < sprRnders.Length; i++)
    {
      sprRnders[i].color = defaultBodyColor;
    }
  }

  void SetDefaultHpColor()
  {
    for (int i = 0; i < sprRnders.Length; i++)
    {
      sprRnders[i].color = defaultBodyColor;
    }
  }

  public void Damage(int _damage = 1)
  {
    hp -= _damage;

    if (hp <= 0)
    {
      Dead();
    }
    else
    {
      for (int i = 0; i < sprRnders.Length; i++)
      {
        sprRnders[i].color = demageBodyColor;
      }

      // Cancels a pending color reset, so repeated hits restart the 0.1 s flash instead of ending
      // it early.
      CancelInvoke();
      Invoke("SetDefaultBodyColor", 0.1f);
    }

    // The gauge is refreshed on a kill too.
    HpGuageDisplay();

    SoundManager.instance.PlayDemaged();
  }

  public void Dead(bool _isSound = true)
  {
    // With defaultCoinDropProb 5 at level 10, the threshold is 5 + 1 = 6, a chance of about 6%.
    float randomDrop = UnityEngine.Random.Range(0f, 100.1f);

    // 코인 떨구기, 레벨당 드랍 확률이 0.1씩 증가됨
    if (randomDrop < (defaultCoinDropProb + (level * 0.1f)))
    {
      // A successful roll drops defaultCoinDropCount coins, each of value 1.
      for (int i = 0; i < defaultCoinDropCount; i++)
      {
        SpawnManager.instance.SpawnCoin(transform, 1);
      }
    }

    if (destroyEffectObj != null)
    {
      destroyEffectObj.transform.parent = null;
      destroyEffectObj.transform.position = transform.position;
      destroyEffectObj.SetActive(true);
    }

    if (_isSound)
    {
      SoundManager.instance.PlayEnemyDead();
    }

    // Dummies add no kill count and no score.
    if (!isDummy)
    {
      DataManager.instance.AddDataKillEnemyCount(1);

      // For example, maxHp 5 with scorePerHp 1 adds 5 points.
      DataManager.instance.AddDataPlayScore(maxHp * scorePerHp);
    }

    GameManager.instance.CameraShake(1f);

    SetPoolingSelf();
  }

  public void SetPoolingSelf()
  {
    ObjectPoolManager.instance.SetPooling(gameObject);
  }
}
