/*
 * Drives one pooled projectile. SetBullet sets its team, type, look, collider and power.
 * TargetPositionShot or HomingShot then gives it a heading and speed, and Update moves it along
 * its up axis every frame. Movement is scaled by a team-wide time factor from TimeManager and by a
 * local factor that time-slow areas lower for enemy shots. Firework shots burst into Near shots
 * through Fire when their timer ends. Charm shots turn opposing bullets to their own team on
 * contact. Leaving the stage or touching a wall returns the object to ObjectPoolManager, or
 * re-aims it in bounce mode.
 */
using UnityEngine;
using Assets.Scripts;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever Bullet woke last; with many pooled bullets it names one
    /// of them.
    /// </summary>
    public static Bullet instance;

    [Header("Stat Set")]
    [SerializeField] private float defaultNormalSpeed = 2, defaultHomingSpeed = 1, defaultFireworkSpeed = 2, defaultLaserSpeed = 25, defaultCharmSpeed = 4;
    [SerializeField] private int defaultPower = 1, defaultFireworkPower = 10, defaultLaserPower = 15, defaultCharmPower = 5;
    [SerializeField] private Transform targetT; // 추격탄 쏠 때 타겟 Transform
    [SerializeField] private bool isHomingShot; // 추격탄 쏠 때 true로 사용
    [SerializeField] private bool isBounceMode; // 맵 밖으로 나갔을 때, 튕기고 싶으면 사용
    /// <summary>
    /// Delay from SetBullet until a firework shot bursts in Update.
    /// </summary>
    [SerializeField] private float fireTimerSec = 3;
    /// <summary>
    /// Grace period after SetBullet during which Wall triggers are ignored, so a shot spawned on or
    /// beside a wall is not removed at once.
    /// </summary>
    [SerializeField] private float wallSafeTimerSec = 0.2f; // 벽으로부터 안전하게 있어야할 시간

    private Team team = Team.Enemy;
    private PlayerTeam playerTeam;
    private BulletType type;
    private float speed;
    private int power;
    /// <summary>
    /// Local speed factor: 1 normally and 0.3 for enemy shots inside a TimeSlowArea. It is reset to
    /// 1 on enable and on leaving the area, so a pooled shot never keeps an old slowdown.
    /// </summary>
    private float myLifeTime = 1;
    [SerializeField] private Color playerTeamBulletColor = Color.white, playerTeamBulletColor2 = Color.white, playerTeamLaserColor = Color.green, playerTeamLaserColor2 = Color.green, playerTeamCharmColor = Color.white, playerTeamCharmColor2 = Color.white;
    [SerializeField] private Color enemyTeamBulletColor = Color.red, enemyTeamLaserColor = Color.blue, enemyTeamCharmColor = Color.red;
    [SerializeField] private int playerTeamOrderInLayerNum = 400, enemyTeamOrderInLayerNum = 500;

    [Header("Sprite & Collider Set")]
    [SerializeField] private bool isCharm;
    [SerializeField] private Color[] flashColors;
    [SerializeField] private Sprite enemyNearSpr, enemyFireworkSpr, enemyHomingSpr, enemyLaserSpr, enemyCharmSpr, playerNearSpr, playerFireworkSpr, playerHomingSpr, playerLaserSpr, playerCharmSpr;
    [SerializeField] private SpriteRenderer mySpriteRenderer;
    [SerializeField] private CapsuleCollider2D normalCollider;
    [SerializeField] private Collider2D charmCollider;
    [SerializeField] private float flashColorIntervalSec = 0.03f;
    [SerializeField] private Vector2 normalBulletColliderSize = new Vector2(0.24f, 0.1f), fireworkBulletColliderSize = new Vector2(0.45f, 0.1f), laserColliderSize = new Vector2(0.24f, 1.92f), charmColliderSize = new Vector2(1.12f, 0.1f);
    /// <summary>
    /// flashColorTimer is the time of the next colour step, and wallUnsafeTime is when the wall
    /// grace period ends.
    /// </summary>
    private float flashColorTimer, wallUnsafeTime;
    private int flashColorIndexNum;

    [Header("Aim Set")]
    [SerializeField] private Transform[] fastBulletAims;
    [SerializeField] private Transform[] slowBulletAims;
    private float fireTimer;
    /// <summary>
    /// Becomes true once wallUnsafeTime has passed; only then do Wall triggers act on this shot.
    /// </summary>
    private bool isWallUnsafe;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Handlers are added in Start and removed only in OnDestroy, so a bullet sitting inactive
        // in the pool stays subscribed.
        GameEventManager.SetLevel += SetLevel;
        GameEventManager.GameContinue += GameContinue;

        // Falls back to the object tagged Player when no target was assigned; it stays null if
        // none exists.
        if(targetT == null)
        {
            GameObject targetObj = GameObject.FindWithTag("Player");
            if(targetObj != null)
            {
                targetT = targetObj.transform;
            }
        }
    }

    void OnDestroy()
    {
        GameEventManager.SetLevel -= SetLevel;
        GameEventManager.GameContinue -= GameContinue;
    }

    void Update()
    {
        if(isWallUnsafe == false && wallUnsafeTime < Time.time)
        {
            isWallUnsafe = true;
        }

        // Re-aims every frame while the target is active, so the path curves toward it. Once the
        // target is inactive the shot keeps its last heading.
        if (isHomingShot && targetT.gameObject.activeInHierarchy)
        {
            var dir = (Vector2)(targetT.position - transform.position);
            var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

            // Atan2 measures from +x, and the shot travels along its up axis, so 90 is subtracted:
            // a target straight to the right gives angle 0 and rotation -90, which turns up toward
            // +x.
            transform.localRotation = Quaternion.Euler(0, 0, angle - 90);
        }

        if(team == Team.Enemy)
        {
            // Enemy homing, firework and charm shots cycle through flashColors. With three colours
            // the index runs 1, 2, 0, 1 and so on, and at least one colour is needed.
            if (type == BulletType.Homing || type == BulletType.LockOnFireworks || type == BulletType.NearFireworks || type == BulletType.Charm)
            {
                if (flashColorTimer < Time.time)
                {
                    if(++flashColorIndexNum >= flashColors.Length)
                    {
                        flashColorIndexNum = 0;
                    }

                    mySpriteRenderer.color = flashColors[flashColorIndexNum];

                    flashColorTimer = Time.time + flashColorIntervalSec;
                }
            }
        }

        var myTimeValue = (team == Team.Player) ? TimeManager.instance.GetPlayerLifeTime() : TimeManager.instance.GetEnemyLifeTime();
        // Distance per frame is speed times team factor times local factor times frame time.
        // Example: speed 2, team factor 1, inside a slow area 0.3, gives 0.6 units per second.
        transform.Translate(transform.up * speed * myTimeValue * myLifeTime * Time.deltaTime, Space.World);

        // Only firework types burst. The timer comes from SetBullet, so a firework whose timer was
        // not started bursts on the next frame.
        if (type == BulletType.LockOnFireworks || type == BulletType.NearFireworks)
        {
            if (fireTimer < Time.time)
            {
                Fire();
            }
        }

        // The stage is treated as a square: the same half-width bounds both x and y. With a
        // half-width of 5, the shot counts as out when |x| or |y| exceeds 5.
        if (transform.position.x < -GameManager.instance.GetPlayStageRadiusWidth() || transform.position.x > GameManager.instance.GetPlayStageRadiusWidth() || transform.position.y < -GameManager.instance.GetPlayStageRadiusWidth() || transform.position.y > GameManager.instance.GetPlayStageRadiusWidth())
        {
            if (isBounceMode)
            {
                // Re-aims toward a random point within 4 units of the origin. Passing no speed
                // keeps the current nonzero speed.
                Vector2 pos = Random.insideUnitCircle * 4f;

                TargetPositionShot(pos);
            }
            else
            {
                DestroySelf();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D _col)
    {
        if (isWallUnsafe && _col.CompareTag("Wall"))
        {
            if (isBounceMode)
            {
                Vector2 pos = Random.insideUnitCircle * 4f;

                TargetPositionShot(pos);
            }
            else
            {
                DestroySelf();
            }
        }
        
        // A charm shot converts any bullet of the other team that it touches.
        if(type == BulletType.Charm && _col.CompareTag("Bullet"))
        {
            Bullet target = _col.GetComponent<Bullet>();

            if (target.GetTeam() != team)
            {
                // Passing power 0 resets the converted shot's power to its type default.
                // Restarting the fire timer makes a converted firework burst later as the new
                // team.
                target.SetBullet(team, target.GetBulletType(), 0, true, playerTeam);
                // Aims one unit further along the line from the charm through the target, pushing
                // it straight away. Example: charm at (0,0) and bullet at (1,0) give an aim point
                // of (2,0).
                Vector2 targetPos = (Vector2)(target.transform.position + (target.transform.position - transform.position).normalized);
                // A speed of 0 keeps the target's current speed; this call also ends any homing.
                target.TargetPositionShot(targetPos, 0f);     

                SoundManager.instance.PlaySkillShield();
            }
        }


        if(_col.CompareTag("TimeSlowArea"))
        {
            // Only enemy shots slow down; player shots entering the area keep factor 1.
            if (team == Team.Enemy)
            {
                myLifeTime = 0.3f;
            }
            else
            {
                myLifeTime = 1;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D _col)
    {
        if (_col.CompareTag("TimeSlowArea"))
        {
            myLifeTime = 1;
        }
    }

    private void OnEnable()
    {
        myLifeTime = 1;
        // Keeps the pool manager's active-bullet count in step with activation; OnDisable undoes
        // it.
        ObjectPoolManager.instance.ModificationActiveBulletCount(1);
    }

    private void OnDisable()
    {
        ObjectPoolManager.instance.ModificationActiveBulletCount(-1);
    }

    /// <summary>
    /// On a level change or continue, enemy shots return to the pool while player shots stay.
    /// </summary>
    private void SetLevel()
    {
        if(team == Team.Enemy)
        {
            DestroySelf();
        }
    }

    private void GameContinue()
    {
        if (team == Team.Enemy)
        {
            DestroySelf();
        }
    }

    /// <summary>
    /// Callers here set the position, call SetBullet, then TargetPositionShot, then activate the
    /// object. Both colliders are switched off first and one is re-enabled at the end, so no stale
    /// collider remains from the previous use of this pooled object.
    /// </summary>
    public void SetBullet(Team _team, BulletType _type, int _power = 0, bool _isStartFireTimer = true, PlayerTeam _playerTeam = PlayerTeam.PlayerTeam1, bool _isBounceMode = false)
    {
        isBounceMode = _isBounceMode;

        if (normalCollider != null)
        {
            normalCollider.enabled = false;
        }

        if (charmCollider != null)
        {
            charmCollider.enabled = false;
        }

        team = _team;
        playerTeam = _playerTeam;
        type = _type;

        // Near and LockOn share sprites and collider size. Only this branch sets sortingOrder;
        // other types keep whatever order the renderer already had.
        if (type == BulletType.Near || type == BulletType.LockOn)
        {
            gameObject.tag = "Bullet";

            if (team == Team.Player)
            {
                mySpriteRenderer.sprite = playerNearSpr;

                if (playerTeam == PlayerTeam.PlayerTeam1)
                {
                    mySpriteRenderer.color = playerTeamBulletColor;
                }
                else
                {
                    mySpriteRenderer.color = playerTeamBulletColor2;
                }

                mySpriteRenderer.sortingOrder = playerTeamOrderInLayerNum;
            }
            else
            {
                mySpriteRenderer.sprite = enemyNearSpr;
                mySpriteRenderer.color = enemyTeamBulletColor;
                mySpriteRenderer.sortingOrder = enemyTeamOrderInLayerNum;
            }

            if (normalCollider != null)
            {
                normalCollider.size = normalBulletColliderSize;
            }
        }
        else if (type == BulletType.Homing)
        {
            gameObject.tag = "Bullet";

            if (team == Team.Player)
            {
                mySpriteRenderer.sprite = playerHomingSpr;

                if (playerTeam == PlayerTeam.PlayerTeam1)
                {
                    mySpriteRenderer.color = playerTeamBulletColor;
                }
                else
                {
                    mySpriteRenderer.color = playerTeamBulletColor2;
                }
            }
            else
            {
                mySpriteRenderer.sprite = enemyHomingSpr;
                mySpriteRenderer.color = enemyTeamBulletColor;
            }

            if (normalCollider != null)
            {
                normalCollider.size = normalBulletColliderSize;
            }
        }
        else if (type == BulletType.NearFireworks || type == BulletType.LockOnFireworks)
        {
            gameObject.tag = "Bullet";

            if (team == Team.Player)
            {
                mySpriteRenderer.sprite = playerFireworkSpr;

                if (playerTeam == PlayerTeam.PlayerTeam1)
                {
                    mySpriteRenderer.color = playerTeamBulletColor;
                }
                else
                {
                    mySpriteRenderer.color = playerTeamBulletColor2;
                }
            }
            else
            {
                mySpriteRenderer.sprite = enemyFireworkSpr;
                mySpriteRenderer.color = enemyTeamBulletColor;
            }

            if (normalCollider != null)
            {
                normalCollider.size = fireworkBulletColliderSize;
            }
        }
        else if (type == BulletType.Laser)
        {
            gameObject.tag = "Laser";

            if (team == Team.Player)
            {
                mySpriteRenderer.sprite = playerLaserSpr;

                if (playerTeam == PlayerTeam.PlayerTeam1)
                {
                    mySpriteRenderer.color = playerTeamLaserColor;
                }
                else
                {
                    mySpriteRenderer.color = playerTeamLaserColor2;
                }
            }
            else
            {
                mySpriteRenderer.sprite = enemyLaserSpr;
                mySpriteRenderer.color = enemyTeamLaserColor;
            }

            if (normalCollider != null)
            {
                normalCollider.size = laserColliderSize;
            }
        }
        else if (type == BulletType.Charm)
        {
            // The normal collider is not resized here because it is disabled for charms below.
            gameObject.tag = "Charm";

            if (team == Team.Player)
            {
                mySpriteRenderer.sprite = playerCharmSpr;

                if (playerTeam == PlayerTeam.PlayerTeam1)
                {
                    mySpriteRenderer.color = playerTeamCharmColor;
                }
                else
                {
                    mySpriteRenderer.color = playerTeamCharmColor2;
                }
            }
            else
            {
                mySpriteRenderer.sprite = enemyCharmSpr;
                mySpriteRenderer.color = enemyTeamCharmColor;
            }
        }

        // A positive power overrides the defaults. Otherwise fireworks get defaultFireworkPower,
        // charms get defaultCharmPower, and every other type, lasers included, gets defaultPower.
        if (_power > 0)
        {
            power = _power;
        }
        else
        {
            if (type == BulletType.NearFireworks || type == BulletType.LockOnFireworks)
            {
                power = defaultFireworkPower;
            }
            else if (type == BulletType.Charm)
            {
                power = defaultCharmPower;
            }
            else
            {
                power = defaultPower;
            }
        }

        if (_isStartFireTimer)
        {
            fireTimer = Time.time + fireTimerSec;
        }

        // Charms use their own collider. All other types use the capsule whose size was set above.
        if (type == BulletType.Charm)
        {
            if (normalCollider != null)
            {
                normalCollider.enabled = false;
            }

            if (charmCollider != null)
            {
                charmCollider.enabled = true;
            }
        }
        else
        {
            if (normalCollider != null)
            {
                normalCollider.enabled = true;
            }

            if (charmCollider != null)
            {
                charmCollider.enabled = false;
            }
        }

        // Every reuse restarts the wall grace period, so a shot respawned at a wall is not cleared
        // at once.
        isWallUnsafe = false;
        wallUnsafeTime = Time.time + wallSafeTimerSec;
    }

    /// <summary>
    /// Speed rules: a positive value is used as given. A negative value, or a current speed of
    /// zero, takes the type default. Zero with a nonzero current speed keeps that speed. Homing has
    /// no default branch here.
    /// </summary>
    public void TargetPositionShot(Vector3 _targetPosition, float _speed = 0)
    {
        isHomingShot = false;

        if (_speed > 0)
        {
            speed = _speed;
        }
        else if(_speed < 0 || speed == 0)
        {
            if (type == BulletType.Near || type == BulletType.LockOn)
            {
                speed = defaultNormalSpeed;
            }
            else if (type == BulletType.NearFireworks || type == BulletType.LockOnFireworks)
            {
                speed = defaultFireworkSpeed;
            }
            else if (type == BulletType.Laser)
            {
                speed = defaultLaserSpeed;
            }
            else if (type == BulletType.Charm)
            {
                speed = defaultCharmSpeed;
            }
        }


        var dir = (Vector2)(_targetPosition - transform.position);
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        transform.localRotation = Quaternion.Euler(0, 0, angle - 90);
        // Clearing the timer makes the flash cycle take its first step on the next Update.
        flashColorTimer = 0f;
    }

    /// <summary>
    /// Does not rotate the shot itself; Update turns it toward the target each frame while
    /// isHomingShot is set.
    /// </summary>
    public void HomingShot(Transform _target, float _speed = 0)
    {
        isHomingShot = true;

        targetT = _target;

        if (_speed > 0)
        {
            speed = _speed;
        }
        else
        {
            speed = defaultHomingSpeed;
        }

        flashColorTimer = 0f;
    }

    /// <summary>
    /// Bursts into one Near shot per aim transform: fast aims at speed 3 and slow aims at speed 2,
    /// each with power 1 and this shot's team. Position is set before aiming because
    /// TargetPositionShot measures the direction from the current position. An empty pool slot is
    /// skipped, and afterwards this shot returns to the pool.
    /// </summary>
    public void Fire()
    {
        Bullet nearBullet;

        for (int i = 0; i < fastBulletAims.Length; i++)
        {
            nearBullet = ObjectPoolManager.instance.GetPooledBullet();

            if (nearBullet != null)
            {
                nearBullet.transform.position = transform.position;

                nearBullet.SetBullet(team, BulletType.Near, 1);
                nearBullet.TargetPositionShot(fastBulletAims[i].position, 3f);

                nearBullet.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < slowBulletAims.Length; i++)
        {
            nearBullet = ObjectPoolManager.instance.GetPooledBullet();

            if (nearBullet != null)
            {
                nearBullet.transform.position = transform.position;

                nearBullet.SetBullet(team, BulletType.Near, 1);
                nearBullet.TargetPositionShot(slowBulletAims[i].position, 2f);

                nearBullet.gameObject.SetActive(true);
            }
        }

        DestroySelf();
    }

    /// <summary>
    /// Nothing is destroyed; the object is handed to ObjectPoolManager for reuse.
    /// </summary>
    public void DestroySelf()
    {
        ObjectPoolManager.instance.SetPooling(gameObject);
    }

    public Team GetTeam()
    {
        return team;
    }

    public PlayerTeam GetPlayerTeam()
    {
        return playerTeam;
    }

    public BulletType GetBulletType()
    {
        return type;
    }

    public int GetPower()
    {
        return power;
    }
}
