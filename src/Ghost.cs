/*
 * A pooled chaser that appears at a random point on the stage's circle and moves straight toward
 * the first player. Its random speed is scaled by the enemy time scale, and it fires lock-on
 * bullets at an interval that shortens with game difficulty. After it comes out of the pool,
 * StartSpawnAnimation must run to place it and to start moving and shooting. Global events freeze
 * it while a continue is being asked, stop it on game over, and kill it on a level change or a
 * continue. On death it adds level-based score and returns to the pool.
 */
using UnityEngine;
using Assets.Scripts;

public class Ghost : MonoBehaviour
{
  [Header("Stat Set")]
  [SerializeField] private int level = 1;
  [SerializeField] private int displayLevel = 1;
  [SerializeField] private float moveSpeed = 0.5f;
  [SerializeField] private int scorePerLevel = 1;
  [SerializeField] private Vector2 moveSpeedRange = new Vector2(0.6f, 1.2f);
  /// <summary>
  /// Overwritten by StartSpawnAnimation with the computed spawn point.
  /// </summary>
  [SerializeField] private Vector2 spawnPosition = new Vector2(0, 0);
  [SerializeField] private GameObject destroyEffectObj;
  private bool isMove = true;
  private bool isShooting;
  private float moveTimeCounter;
  private float moveCircleWidth;
  private float moveCircleHeight;
  private float nextShootingTime;
  private Player player;

  void Start()
  {
    GameEventManager.SetLevel += SetLevel;
    GameEventManager.GameContinueAsk += GameContinueAsk;
    GameEventManager.GameContinue += GameContinue;
    GameEventManager.GameOver += GameOver;
  }

  void OnDestroy()
  {
    GameEventManager.SetLevel -= SetLevel;
    GameEventManager.GameContinueAsk -= GameContinueAsk;
    GameEventManager.GameContinue -= GameContinue;
    GameEventManager.GameOver -= GameOver;
  }

  void Update()
  {
    if (isMove)
    {
      // Looked up lazily. While no player is found, the ghost stays where it is.
      if (player == null)
      {
        player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
      }

      if (player != null)
      {
        // MoveTowards never overshoots, so the ghost stops on the player's position instead of
        // passing it.
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed * TimeManager.instance.GetEnemyLifeTime() * Time.deltaTime);
      }
    }

    if (isShooting && nextShootingTime < Time.time)
    {
      Shoot();
      // The interval after the first shot depends only on difficulty, not on level.
      SetNextShootingTime();
    }
  }

  void OnEnable()
  {
    // Paired with the decrement in OnDisable to keep the pool's ghost count.
    ObjectPoolManager.instance.ModificationActiveGhostCount(1);

    if (player == null)
    {
      player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
    }

    if (destroyEffectObj != null)
    {
      destroyEffectObj.transform.position = transform.position;
      destroyEffectObj.transform.parent = transform;
      destroyEffectObj.SetActive(false);
    }

    level = GameManager.instance.GetLevel();
    displayLevel = GameManager.instance.GetDisplayLevel();

    SetMoveSpeed();
  }

  void OnDisable()
  {
    ObjectPoolManager.instance.ModificationActiveGhostCount(-1);
  }

  void SetLevel()
  {
    if (GameManager.instance.GetDisplayLevel() > 1 && gameObject.activeInHierarchy)
    {
      Dead();
    }
  }

  void GameContinueAsk()
  {
    StopMovement();
  }

  void GameContinue()
  {
    // Movement is turned back on before the active check, so the flag is restored whether or not
    // the ghost is killed.
    StartMovement();

    if (gameObject.activeInHierarchy)
    {
      Dead();
    }
  }

  void GameOver()
  {
    StopMovement();
    StopShootingTimer();
  }

  public void StartSpawnAnimation()
  {
    // Movement stays off while the ghost is being placed. StartMovement turns it back on.
    isMove = false;
    // A random angle from 0 to 6.6 rad, which places the ghost on a circle of the stage radius
    // around the origin.
    moveTimeCounter = UnityEngine.Random.Range(0f, 6.6f);
    moveCircleWidth = GameManager.instance.GetPlayStageRadiusWidth();
    moveCircleHeight = GameManager.instance.GetPlayStageRadiusWidth();
    float x = Mathf.Cos(moveTimeCounter) * moveCircleWidth;
    float y = Mathf.Sin(moveTimeCounter) * moveCircleHeight;
    spawnPosition = new Vector3(x, y, transform.position.z);
    transform.position = spawnPosition;

    StartMovement();
    StartShootingTimer();
  }

  public void StartMovement()
  {
    isMove = true;
  }

  public void StopMovement()
  {
    isMove = false;
  }

  public void SetMoveSpeed(float _moveSpeed = 0)
  {
    if (_moveSpeed != 0)
    {
      moveSpeed = _moveSpeed;
    }
    else
    {
      // With the default range this gives 0.6 to 1.3.
      moveSpeed = UnityEngine.Random.Range(moveSpeedRange.x, moveSpeedRange.y + 0.1f);
    }
  }

  public void Shoot()
  {
    Vector2 randomValue = UnityEngine.Random.insideUnitCircle * 2;

    if (player == null)
    {
      player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
    }

    Vector2 playerPosition = player.transform.position;

    Bullet bullet = ObjectPoolManager.instance.GetPooledBullet(false);

    if (bullet != null)
    {
      bullet.transform.position = transform.position;
      bullet.SetBullet(Team.Enemy, BulletType.LockOn, 0, true, PlayerTeam.PlayerTeam1);
      // Every shot is a lock-on at the player's current position, at a fixed speed of 2.
      bullet.TargetPositionShot(playerPosition, 2f);
      bullet.gameObject.SetActive(true);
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
      // The difficulty's integer value times 0.25 comes off 3 s. For example, a value of 2 gives
      // 2.5 s.
      nextShootingTime = Time.time + (3f - ((int)GameManager.instance.GetGameDifficulty() * 0.25f));
    }
  }

  public void StartShootingTimer()
  {
    SetNextShootingTime(1f);
    isShooting = true;
  }

  public void StopShootingTimer()
  {
    isShooting = false;
  }

  public void Dead(bool _isSound = true)
  {
    // Detached so the effect stays in place after the ghost is pooled.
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

    // For example, level 4 with scorePerLevel 1 adds 4 points.
    DataManager.instance.AddDataPlayScore(level * scorePerLevel);

    SetPoolingSelf();
  }

  public void SetPoolingSelf()
  {
    ObjectPoolManager.instance.SetPooling(gameObject);
  }
}
