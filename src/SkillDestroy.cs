/*
 * A timed trap. When enabled it can detach to its parent's position and drift toward a random
 * point. It shows a seed and a guide zone for detectingTime, then switches its trigger on for
 * destroyFinishTime and damages or removes whatever enters, as the target flags allow. Afterwards
 * it goes back under its parent and deactivates, or destroys itself if it had no parent. Start
 * switches the object off after the first OnEnable, which also stops the coroutine that OnEnable
 * started, so the trap waits hidden until something activates it.
 */
using UnityEngine;
using Assets.Scripts;

[RequireComponent(typeof(Rigidbody2D))]
public class SkillDestroy : MonoBehaviour
{
    public static SkillDestroy instance;

    // Init Set
    [Header("Init Set")]
    [SerializeField] private Player player;
    [SerializeField] private TrapType trapType;
    [SerializeField] private bool isDemageMode;
    [SerializeField] private bool isTrapMode = true;
    [SerializeField] private bool isParentPossitionWhenActive = true;
    [Range(1, 50)] [SerializeField] private int power = 30;
    [SerializeField] private float detectingTime = 2.0f;
    [SerializeField] private float destroyFinishTime = 1.0f;
    // Destroy Target Set
    [Header("Destroy Target Set")]
    [SerializeField] private bool isBoss;
    [SerializeField] private bool isEnemy;
    [SerializeField] private bool isEnemyBullet;
    [SerializeField] private bool isPlayer;
    [SerializeField] private bool isPlayeBullet;
    // Custom Setting
    [Header("Custom Setting")]
    [SerializeField] private bool isSoundPlay = true;
    [Range(0.0f, 3.0f)] [SerializeField] private float moveSpeed = 0.0f;
    [SerializeField] private GameObject seedObject;
    [SerializeField] private GameObject guideZoneObject;
    [SerializeField] private GameObject destroyObject;
    private bool isThrow = false;
    private Vector2 startPos;
    private Vector2 endPos;
    private float throwinsideUnitCircleWidth = 4.0f;
    // Sprite & Collider Setting  
    [Header("Sprite & Collider Set")]
    [SerializeField] private Collider2D collider;
    
    private PlayerTeam playerTeam;
    private Transform parentT;
    private Color demageTextColor;

    private void Awake()
    {
        parentT = transform.parent;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

	private void Update()
	{
        if (isThrow)
        {
            Vector2 nowPos = transform.position;

            Vector3 step = ((endPos - nowPos) / 8) * moveSpeed;
            transform.position += step;
        }
    }

    private void OnEnable()
    {
        SetInit();
    }

	private void OnTriggerEnter2D(Collider2D _col)
    {
        // Each check below is tested on its own, not as an else-if chain. A Dummy only shows the
        // power number and takes no damage.
        if (_col.CompareTag("Dummy"))
        {
            CombatTextManager.instance.Show(power.ToString(), transform.position, Color.clear, 32, true);
        }
        if (isBoss && _col.CompareTag("Boss"))
        {
            Boss destroyTarget = _col.GetComponent<Boss>();
            CombatTextManager.instance.Show(power.ToString(), destroyTarget.transform.position, Color.clear, 32, true);
            destroyTarget.Damage(power);
        }
        if (isEnemy && _col.CompareTag("Enemy"))
        {
			Enemy enemyTarget = _col.GetComponent<Enemy>();
			CombatTextManager.instance.Show(power.ToString(), enemyTarget.transform.position, Color.clear, 32, true);
            enemyTarget.Damage(power);
        }
        if (isEnemyBullet)
        {
            // All three tags are read through the Bullet component.
            if (_col.CompareTag("Bullet") || _col.CompareTag("Laser") || _col.CompareTag("Charm"))
            {
                Bullet targetBullet = _col.GetComponent<Bullet>();
                if (targetBullet.GetTeam() == Team.Enemy)
                {
                    targetBullet.DestroySelf();
                }
            }
        }
        if (isPlayer && _col.CompareTag("Player"))
        {
            Player player = _col.GetComponent<Player>();
            // Damage only lands on players from a different playerTeam, so allies pass through
            // unharmed. If no player was assigned, playerTeam keeps its default value.
            if (playerTeam != player.GetPlayerTeam())
            {
                CombatTextManager.instance.Show(power.ToString(), player.transform.position, Color.clear, 32, true);
                player.Damage(power);
            }
        }
        if (isPlayeBullet)
        {
            if (_col.CompareTag("Bullet") || _col.CompareTag("Laser") || _col.CompareTag("Charm"))
            {
                Bullet targetBullet = _col.GetComponent<Bullet>();
                if (targetBullet.GetTeam() == Team.Player)
                {
                    // Enemy bullets are removed whatever their side. Player bullets are removed
                    // only when they come from another playerTeam.
                    if (playerTeam != targetBullet.GetPlayerTeam())
                    {
                        targetBullet.DestroySelf();
                    }
                }
            }
        }
    }

    private void SetInit()
    {
        if (player != null)
        {
            playerTeam = player.GetPlayerTeam();
        }

        isThrow = false;
        // The collider stays off through the warning phase, so nothing is hit before the blast.
        collider.enabled = false;
        if (isTrapMode)
        {
            // Trap mode needs a parent that itself has a parent. It moves under the grandparent so
            // the trap stays put when the original parent moves.
            transform.parent = parentT.parent;
            if (isParentPossitionWhenActive)
            {
                transform.position = parentT.position;
            }
            transform.rotation = Quaternion.identity;
        }

        startPos = transform.position;
        // The drift target is a random point within 4 units of the world origin. Drift runs only
        // when moveSpeed is above 0, and it continues through every phase until the object is
        // disabled.
        endPos = Random.insideUnitCircle * throwinsideUnitCircleWidth;

        if (moveSpeed > 0.0f)
        {
            isThrow = true;
        }
        StartCoroutine(DestroyCoroutine());
    }

    private System.Collections.IEnumerator DestroyCoroutine()
    {
        if (seedObject)
        {
            seedObject.SetActive(true);
        }
        if (guideZoneObject)
        {
            guideZoneObject.SetActive(true);
        }
		if (destroyObject)
		{
			destroyObject.SetActive(false);
		}

		// With the defaults, the warning lasts 2 s and the hit window 1 s, so 3 s pass from enable
		// to cleanup.
		yield return new WaitForSeconds(detectingTime);

        if (seedObject)
        {
            seedObject.SetActive(false);
        }
        if (guideZoneObject)
        {
            guideZoneObject.SetActive(false);
        }
        if (destroyObject)
        {
            destroyObject.SetActive(true);
        }

        collider.enabled = true;

        // An explosion also shakes the camera for 0.5. Trap types other than these two play no
        // sound.
        if (trapType == TrapType.Explosion)
        {
            SoundManager.instance.PlaySkillExplosion();
            GameManager.instance.CameraShake(0.5f);
        }
        else if (trapType == TrapType.Electro)
        {
            SoundManager.instance.PlaySkillElectro();
        }

        yield return new WaitForSeconds(destroyFinishTime);

        collider.enabled = false;
        if (guideZoneObject)
        {
            guideZoneObject.SetActive(true);
        }

        // Going back under the original parent at zero offset lets the trap be reused. An object
        // created without a parent is destroyed instead.
        if (parentT != null)
        {
            this.transform.parent = parentT;
            this.transform.localPosition = Vector3.zero;
            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
