/*
 * Fires bullets, charms or lasers at a fixed rate for a limited time, then puts itself back under
 * its parent and deactivates, or destroys itself if it had no parent. OnEnable runs SetInit, and
 * Start runs it too when shootOnAwake is set. SetInit reads the player's team, can detach the
 * object as a turret, looks up an auto-aim target by tag and arms the timers. Update counts down
 * the firing window, calls Shoot on each interval and turns the object by firePerRotation after
 * every volley. Shoot chooses the targets, and Fire takes an object from the pool, configures it
 * and aims it.
 */
using UnityEngine;
using Assets.Scripts;

public class SkillBulletFireForSeconds : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several copies in a scene it points to whichever one woke last.
    /// </summary>
    public static SkillBulletFireForSeconds instance;

    // Init Setting
    [Header("Init Setting")]
    [SerializeField] private Player player;
    [SerializeField] private PlayerTeam playerTeam;
    [SerializeField] private BulletType bulletType;
    [SerializeField] private AimingTarget autoAimingTarget;
    [SerializeField] private Transform[] aims;
    // Custom Setting
    [Header("Custom Setting")]
    [SerializeField] private bool shootOnAwake = false;
    [SerializeField] private bool isTurretMode = false;
    [Range(0.0f, 3.0f)] [SerializeField] float moveSpeed = 0.0f;
    private bool isThrow = false;
    private Vector2 startPos;
    private Vector2 endPos;
    // Detail Setting
    [Header("Detail Setting")]
    [Range(0.0f, 5.0f)] [SerializeField] float delayTime = 0.0f;
    [Range(-90f, 90f)] [SerializeField] float firePerRotation;
    [Tooltip("해당수치만큼 총알속도를 -, + 로 랜덤 수치를 가감한다")]
    [Range(0.0f, 5.0f)] [SerializeField] float randomBulletSpeedRangeMP;
    [SerializeField] private bool isRandomSpawnLaserPosition;

    private Transform aimingTargetT = null;
    private float limitTime;
    private float nextShotTime;
    private Transform parentT;
    [SerializeField] private Team team = Team.Player;
    [SerializeField] private bool isSoundPlay = true;
    /// <summary>
    /// Radius of the circle around the world origin, not around the start point, that a thrown
    /// turret drifts toward.
    /// </summary>
    private float throwinsideUnitCircleWidth = 4.0f;

    [Range(0.1f, 86400.0f)] [SerializeField] float firingTime = 3.0f;
    [Range(0.01f, 10.0f)] [SerializeField] float secBetweenShots = 0.15f;
    [Range(0.1f, 10.0f)] [SerializeField] float bulletSpeed = 5.0f;

    private bool isFirst = true;
    
    private void Awake()
    {
        instance = this;
        parentT = transform.parent;
    }

    void Start()
    {
        // OnEnable has already run SetInit before Start. With shootOnAwake on, setup therefore
        // runs a second time here, which looks up the target again and restarts both timers.
        if (shootOnAwake)
        {
            SetInit();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            limitTime -= Time.deltaTime;

            if (limitTime > 0.0f)
            {
                // nextShotTime holds back the first shot until delayTime has passed. After that,
                // shots come at most once per frame, so a secBetweenShots value shorter than a
                // frame still gives only one volley per frame.
                if (Time.time > nextShotTime)
                {
                    Shoot();
                    nextShotTime = Time.time + (secBetweenShots);

                    if (firePerRotation != 0.0f)
                    {
                        // Turning around the local Z axis also turns any child aim transforms, so
                        // successive volleys sweep around. At 10 degrees per volley, a full turn
                        // takes 36 volleys.
                        transform.Rotate(new Vector3(0, 0, firePerRotation), Space.Self);
                    }
                }   
            }
            else if (limitTime <= 0.0f)
            {
                limitTime = 0.0f;

                // Going back under the original parent at zero offset lets the same object be
                // enabled again later from its spawn point. An object that had no parent is
                // destroyed instead.
                if (parentT != null)
                {
                    transform.parent = parentT;
                    transform.localPosition = Vector3.zero;
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            if (isThrow)
            {
                Vector2 nowPos = transform.position;

                // Each frame the object moves an eighth of the remaining distance, times
                // moveSpeed, so it slows as it nears the target. With moveSpeed 1 and 8 units to
                // go, the steps are 1, then 0.875, and so on. The rate depends on frame count, not
                // elapsed time.
                Vector3 step = ((endPos - nowPos) / 8) * moveSpeed;
                transform.position += step;
            }
        }
    }

    private void OnEnable()
    {
        if (isFirst)
        {
            isFirst = false;
        }

        SetInit();
    }

    private void SetInit()
    {
        if (player != null)
        {
            // When a player is assigned, its current team replaces the serialized playerTeam.
            playerTeam = player.GetPlayerTeam();
        }

        isThrow = false;

        if (isTurretMode)
        {
            // Moves under the grandparent and copies the parent's world position and rotation, so
            // the turret stays where it was placed while the original parent moves on. This needs
            // a parent that itself has a parent.
            transform.parent = parentT.parent;
            transform.position = parentT.position;
            transform.rotation = parentT.rotation;

            if (moveSpeed > 0.0f)
            {
                isThrow = true;
            }
        }

        GameObject findAimingTarget = null;

        // FindGameObjectWithTag returns one active object with that tag, or null if there is none.
        // Any other AimingTarget value leaves no target, and Shoot then falls back to the aims
        // array.
        if (autoAimingTarget == AimingTarget.Player)
        {
            findAimingTarget = GameObject.FindGameObjectWithTag("Player");
        }
        else if (autoAimingTarget == AimingTarget.Enemy)
        {
            findAimingTarget = GameObject.FindGameObjectWithTag("Enemy");
        }
        else if (autoAimingTarget == AimingTarget.Boss)
        {
            findAimingTarget = GameObject.FindGameObjectWithTag("Boss");
        }
        else
        {
            findAimingTarget = null;
        }

        if (findAimingTarget != null)
        {
            aimingTargetT = findAimingTarget.transform;
        }
        else
        {
            aimingTargetT = null;
        }
        
        // With delayTime 1, firingTime 3 and secBetweenShots 0.15, the first shot comes after
        // about 1 s. Shots then follow until 4 s have passed, which gives roughly 3 / 0.15 = 20
        // volleys.
        limitTime = firingTime + delayTime;
        nextShotTime = Time.time + delayTime;

        if (isThrow)
        {
            startPos = transform.position;
            // The end point is a random spot within 4 units of the world origin.
            endPos = Random.insideUnitCircle * throwinsideUnitCircleWidth;
        }
    }

    // 총알 발사
    private void Shoot()
    {
        // A found auto-aim target gets a single shot. Without one, each aim transform gets a shot,
        // and with no aims at all one shot goes toward a random point. The sound plays once per
        // volley, however many shots it holds.
        if (aimingTargetT != null)
        {
            Fire(aimingTargetT);
        }
        else if (aims.Length > 0)
        {
            for (int i = 0; i < aims.Length; i++)
            {
                Fire(aims[i]);
            }
        }
        else
        {
            Fire(null);
        } 

        if (isSoundPlay)
        {
            SoundManager.instance.PlaySkillBulletFire();
        }
    }

    // 총알 타입(U탄, 레이저, 참) 설정
    private void Fire(Transform _aimT)
    {
        // Every branch takes an inactive pooled object, then places it, configures it and sets its
        // target before activating it, so it starts with the new settings.
        Vector2 spawnposition = transform.position;

        if (bulletType == BulletType.Laser)
        {
            LaserAim tempLaser = ObjectPoolManager.instance.GetPooledLaserAim(false);

            // 랜덤발사 설정
            if (isRandomSpawnLaserPosition)
            {
                // A random laser spawn falls within the stage radius of the world origin. A laser
                // without a target aims at a random point around this object's own position, not
                // around the spawn point.
                spawnposition = Random.insideUnitCircle * GameManager.instance.GetPlayStageRadiusWidth();
            }
            tempLaser.transform.position = spawnposition;
            
            tempLaser.SetLaser(team, 0, 0.0f);

            Vector2 insideCircleTargetPos = Vector2.zero;
            if (_aimT == null) // 대상이 없으면~
            {
                insideCircleTargetPos = (Vector2)transform.position + (Random.insideUnitCircle * GameManager.instance.GetPlayStageRadiusWidth());
            }
            else
            {
                insideCircleTargetPos = _aimT.position;
            }
            tempLaser.TargetPositionShot(insideCircleTargetPos);

            tempLaser.gameObject.SetActive(true);
        }
        else if (bulletType == BulletType.Charm)
        {
            Bullet tempBullet = ObjectPoolManager.instance.GetPooledCharm(false);

            tempBullet.transform.position = spawnposition;

            tempBullet.SetBullet(team, bulletType, 0, true, playerTeam);

            Vector2 insideCircleTargetPos = Vector2.zero;
            if (_aimT == null)
            {
                insideCircleTargetPos = (Vector2)transform.position + (Random.insideUnitCircle * GameManager.instance.GetPlayStageRadiusWidth());
            }
            else if (bulletType == BulletType.Zicu || bulletType == BulletType.NearFireworks)
            {
                // For these two types the target point is scattered up to 2 units around the aim
                // transform.
                insideCircleTargetPos = _aimT.position + ((Vector3) Random.insideUnitCircle * 2.0f);
            }
            else
            {
                // The point one unit along the direction to the target carries only the direction;
                // the speed comes in separately.
                insideCircleTargetPos = transform.position + (_aimT.position - transform.position).normalized;
            }
            // Random.Range over floats includes both ends. With bulletSpeed 5 and a range of 1,
            // the speed falls between 4 and 6.1, because the upper bound gets an extra 0.1. With a
            // range of 0 the speed is exactly bulletSpeed.
            tempBullet.TargetPositionShot(insideCircleTargetPos, bulletSpeed + Random.Range(-randomBulletSpeedRangeMP, randomBulletSpeedRangeMP > 0.0f ? (randomBulletSpeedRangeMP + 0.1f) : 0.0f));

            tempBullet.gameObject.SetActive(true);
        }
        else
        {
            Bullet tempBullet = ObjectPoolManager.instance.GetPooledBullet(false);

            tempBullet.transform.position = spawnposition;

            tempBullet.SetBullet(team, bulletType, 0, true, playerTeam);

            Vector2 insideCircleTargetPos = Vector2.zero;
            if (_aimT == null)
            {
                insideCircleTargetPos = (Vector2)transform.position + (Random.insideUnitCircle * GameManager.instance.GetPlayStageRadiusWidth());
            }
            else if (bulletType == BulletType.Zicu || bulletType == BulletType.NearFireworks)
            {
                insideCircleTargetPos = _aimT.position + ((Vector3)Random.insideUnitCircle * 2.0f);
            }
            else
            {
                insideCircleTargetPos = transform.position + (_aimT.position - transform.position).normalized;
            }
            tempBullet.TargetPositionShot(insideCircleTargetPos, bulletSpeed + Random.Range(-randomBulletSpeedRangeMP, randomBulletSpeedRangeMP > 0.0f ? (randomBulletSpeedRangeMP + 0.1f) : 0.0f));

            tempBullet.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Degrees the object turns after each volley.
    /// </summary>
    public float GetFirePerRotation()
    {
        return firePerRotation;
    }
}
