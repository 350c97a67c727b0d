/*
 * Shows a laser warning line from this object to the first wall its ray reaches. The line flashes
 * between two alpha levels while a gauge material fills, and when the fire timer ends a Laser-type
 * Bullet is taken from the pool and sent along the line. After firing, the line fades over
 * destroyTimerSec and the object returns to the pool. Callers use SetLaser for team, colour, power
 * and speed, then TargetPositionShot to set the aim and timers; Update does the rest.
 */
using UnityEngine;
using Assets.Scripts;

public class LaserAim : MonoBehaviour
{
    public static LaserAim instance;

    [Header("Stat Set")]
    [SerializeField] private Team team = Team.Enemy;
    [SerializeField] private float fireTimerSec = 2.5f;
    [SerializeField] private float destroyTimerSec = 1f;
    [SerializeField] private Color playerTeamColor = Color.white, enemyTeamColor = Color.red;

    [Header("Laser Set")]
    [SerializeField] private float defaultSpeed = 25f;
    [SerializeField] private int defaultPower = 30;

    [Header("Aim Set")]
    [SerializeField] private float aimFlashIntervalSec = 0.04f;
    [SerializeField] private Vector2 aimFlashAlphaMinMax = new Vector2(0.45f, 0.6f);
    [SerializeField] private float zPosition = 0;
    [SerializeField] private float lineWidth = 0.05f;
    [SerializeField] private LineRenderer lineRenderer;
    [SerializeField] private SpriteRenderer guageRnder;
    /// <summary>
    /// End of the warning line, and the point the fired laser is aimed at.
    /// </summary>
    private Vector2 shotAimPos;
    private float speed;
    private int power;
    private float aimFlashTimer;
    private float aimAlphaValue;
    private float destroyTimer, aimingStartTime, fireTimer;
    private bool isFired;
    private BulletType type = BulletType.Laser;


    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        GameEventManager.SetLevel += SetLevel;
        GameEventManager.GameContinue += GameContinue;

        lineRenderer.startWidth = lineWidth;
        lineRenderer.endWidth = lineWidth;
    }

    void OnDestroy()
    {
        GameEventManager.SetLevel -= SetLevel;
        GameEventManager.GameContinue -= GameContinue;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFired)
        {
            // After firing, the line fades until destroyTimer passes and then the object returns
            // to the pool.
            if(destroyTimer < Time.time)
            {
                DestroySelf();
            }
            else
            {
                // Alpha starts at 1 in Fire and drops by frame time over destroyTimerSec. With 1
                // second, alpha is 0.5 halfway through.
                aimAlphaValue -= Time.deltaTime / destroyTimerSec;
                lineRenderer.startColor = new Color(lineRenderer.startColor.r, lineRenderer.startColor.g, lineRenderer.startColor.b, aimAlphaValue);
                lineRenderer.endColor = new Color(lineRenderer.startColor.r, lineRenderer.startColor.g, lineRenderer.startColor.b, 0.01f);
            }
        }
        else
        {
            if (fireTimer < Time.time)
            {
                Fire();
            }
            else
            {
                FireGuageDisplay();

                if (aimFlashTimer < Time.time)
                {
                    // Alternates alpha between the min and max values every aimFlashIntervalSec.
                    // SetLaser starts at the min, so the first step goes to the max.
                    if (aimAlphaValue != aimFlashAlphaMinMax.x)
                    {
                        aimAlphaValue = aimFlashAlphaMinMax.x;
                    }
                    else
                    {
                        aimAlphaValue = aimFlashAlphaMinMax.y;
                    }

                    lineRenderer.startColor = new Color(lineRenderer.startColor.r, lineRenderer.startColor.g, lineRenderer.startColor.b, aimAlphaValue);
                    lineRenderer.endColor = new Color(lineRenderer.startColor.r, lineRenderer.startColor.g, lineRenderer.startColor.b, 0.01f);

                    aimFlashTimer = Time.time + aimFlashIntervalSec;
                }
            }
        }
    }

    private void OnEnable()
    {
        // Keeps the pool manager's active-aim count in step; OnDisable subtracts it again.
        ObjectPoolManager.instance.ModificationActiveLaserAimCount(1);

        isFired = false;
    }

    void OnDisable()
    {
        ObjectPoolManager.instance.ModificationActiveLaserAimCount(-1);
    }

    private void SetLevel()
    {
        if (team == Team.Enemy)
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

    private void FireGuageDisplay()
    {
        float time = Time.time - aimingStartTime;
        // Fill is elapsed aiming time over fireTimerSec, clamped to 0..1. With 2.5 seconds, 1.25
        // seconds of aiming gives 0.5.
        float amount = Mathf.Clamp((time / fireTimerSec), 0, 1);

        guageRnder.material.SetFloat("_Fill", amount);
    }

    public void SetLaser(Team _team, int _power = 0, float _speed = 0)
    {
        // Colours keep only the team's RGB; alpha comes from the flash value and a fixed 0.1 at
        // the far end.
        lineRenderer.sortingLayerName = "Bullet";
        team = _team;
        aimAlphaValue = aimFlashAlphaMinMax.x;

        if (team == Team.Player)
        {
            lineRenderer.startColor = new Color(playerTeamColor.r, playerTeamColor.g, playerTeamColor.b, aimAlphaValue);
            lineRenderer.endColor = new Color(playerTeamColor.r, playerTeamColor.g, playerTeamColor.b, 0.1f);
        }
        else
        {
            lineRenderer.startColor = new Color(enemyTeamColor.r, enemyTeamColor.g, enemyTeamColor.b, aimAlphaValue);
            lineRenderer.endColor = new Color(enemyTeamColor.r, enemyTeamColor.g, enemyTeamColor.b, 0.1f);
        }

        if (_power > 0)
        {
            power = _power;
        }
        else
        {
            power = defaultPower;
        }

        if (_speed > 0)
        {
            speed = _speed;
        }
        else
        {
            speed = defaultSpeed;
        }
    }

    public void TargetPositionShot(Vector2 _targetPosition, float _fireTimer = 0, float _destroyTimer = 0.15f)
    {
        // A positive value overrides the default delay. aimingStartTime is reset so the gauge
        // starts empty.
        if(_fireTimer > 0)
        {
            fireTimer = Time.time + _fireTimer;
        }
        else
        {
            fireTimer = Time.time + fireTimerSec;
        }
        aimingStartTime = Time.time;
        FireGuageDisplay();

        if (_destroyTimer > 0)
        {
            destroyTimer = _destroyTimer;
        }
        ShotAim(_targetPosition);
    }

    void ShotAim(Vector3 _targetPos)
    {
        isFired = false;
        // The mask holds only the Boundary Area layer, and the ray reaches 50 units. The line is
        // drawn only when the hit is tagged Wall; otherwise shotAimPos keeps its earlier value.
        int layerMask = 1 << LayerMask.NameToLayer("Boundary Area");
        var ray = new Ray2D(transform.position, _targetPos - transform.position);
        var hit = Physics2D.Raycast(ray.origin, ray.direction, 50f, layerMask);

        if (hit.collider != null && hit.collider.CompareTag("Wall"))
        {
            shotAimPos = hit.point;
            Vector3[] arr_v3 = new Vector3[2];
            arr_v3[0] = new Vector3(transform.position.x, transform.position.y, zPosition);
            arr_v3[1] = new Vector3(shotAimPos.x, shotAimPos.y, zPosition);
            lineRenderer.SetPositions(arr_v3);
        }

        aimFlashTimer = Time.time + aimFlashIntervalSec;

        SoundManager.instance.PlaySkillLaserAim();
    }

    /// <summary>
    /// The shot starts at this object and heads for shotAimPos at the speed from SetLaser. Its
    /// power comes from Bullet's own default, not from this object's power. With no free pooled
    /// bullet, nothing is fired, but the line still fades and the object is still removed.
    /// </summary>
    public void Fire()
    {
        isFired = true;

        aimAlphaValue = 1f;
        destroyTimer = Time.time + destroyTimerSec;

        Bullet laser = ObjectPoolManager.instance.GetPooledBullet();

        if (laser != null)
        {
            laser.transform.position = transform.position;            

            laser.SetBullet(team, type);
            laser.TargetPositionShot(shotAimPos, speed);

            laser.gameObject.SetActive(true);

            SoundManager.instance.PlaySkillLaserFire();
        }

        FireGuageDisplay();
    }

    public void DestroySelf()
    {
        ObjectPoolManager.instance.SetPooling(gameObject);
    }

    public Team GetTeam()
    {
        return team;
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
