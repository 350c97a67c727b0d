/*
 * A bomb with two phases. After being enabled it shows a seed and a guide zone for detectingTime.
 * It then switches its trigger on for destroyFinishTime, damaging bosses and enemies (and players
 * if flagged) by power, and removing bullets that are tagged "Bullet", each of which drops one
 * coin. Afterwards it goes back under its parent and deactivates, or destroys itself if it had no
 * parent. Start switches it off after the first OnEnable, which stops the coroutine that OnEnable
 * began.
 */
using UnityEngine;
using Assets.Scripts;

[RequireComponent(typeof(Rigidbody2D))]
public class SkillItemBomb : MonoBehaviour
{
    public static SkillItemBomb instance;

    [SerializeField] private bool isPlayer;
    [SerializeField] private bool isPlayeBullet;

    // Custom Setting
    [Header("Custom Setting")]
    [Range(0.0f, 3.0f)] [SerializeField] private float moveSpeed = 0.0f;
    [SerializeField] private GameObject seedObject;
    [SerializeField] private GameObject guideZoneObject;
    [SerializeField] private GameObject destroyObject;
    private bool isThrow = false;
    private Vector2 startPos;
    private Vector2 endPos;
    // Sprite & Collider Setting  
    [Header("Sprite & Collider Set")]
    [SerializeField] private Collider2D collider;

    private Transform parentT;

    // Init Set
    [Header("Init Set")]
    [SerializeField] private bool isTrapMode = true;
    [Range(1, 50)] [SerializeField] private int power = 30;
    [SerializeField] private float detectingTime = 2.0f;
    [SerializeField] private float destroyFinishTime = 1.0f;
    // Destroy Target Set
    [Header("Destroy Target Set")]
    [SerializeField] private bool isBoss = true;
    [SerializeField] private bool isEnemy = true;
    [SerializeField] private bool isEnemyBullet = true;
    private float throwinsideUnitCircleWidth = 4.0f;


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
        // Each check runs on its own, so one collider can match more than one flag.
        if (isBoss && _col.CompareTag("Boss"))
        {
            Boss destroyTarget = _col.GetComponent<Boss>();
            destroyTarget.Damage(power);
        }
        if (isEnemy && _col.CompareTag("Enemy"))
        {
            Enemy destroyTarget = _col.GetComponent<Enemy>();
            destroyTarget.Damage(power);
        }
        if (isEnemyBullet)
        {
            // Only the Bullet tag is checked here, so lasers and charms pass through untouched.
            if (_col.CompareTag("Bullet"))
            {
                Bullet destroyTarget = _col.GetComponent<Bullet>();
                if (destroyTarget.GetTeam() == Team.Enemy)
                {
                    // The coin spawns at the bullet's transform before DestroySelf runs on that
                    // bullet.
                    SpawnManager.instance.SpawnCoin(destroyTarget.transform, 1);
                    destroyTarget.DestroySelf();
                }
            }
        }
        // No team filter applies here: with isPlayer set, any object tagged Player takes the
        // damage.
        if (isPlayer && _col.CompareTag("Player"))
        {
            _col.GetComponent<Player>().Damage(power);
        }
        if (isPlayeBullet)
        {
            if (_col.CompareTag("Bullet"))
            {
                Bullet destroyTarget = _col.GetComponent<Bullet>();
                if (destroyTarget.GetTeam() == Team.Player)
                {
                    SpawnManager.instance.SpawnCoin(destroyTarget.transform, 1);
                    destroyTarget.DestroySelf();
                }
            }
        }
    }

    private void SetInit()
    {
        isThrow = false;
        // The collider stays off through the warning phase. Trap mode needs a parent that itself
        // has a parent, and copies the parent's position.
        collider.enabled = false;
        if (isTrapMode)
        {
            transform.parent = parentT.parent;
            transform.position = parentT.position;
            transform.rotation = Quaternion.identity;
        }

        startPos = transform.position;
        // The drift target lies within 4 units of the world origin. Each frame the bomb moves an
        // eighth of the remaining distance, times moveSpeed.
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

        // With the defaults, the warning lasts 2 s and the active window 1 s.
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
        // The electro sound plays on every blast, whatever the bomb's setup.
        SoundManager.instance.PlaySkillElectro();

        yield return new WaitForSeconds(destroyFinishTime);

        collider.enabled = false;
        if (guideZoneObject)
        {
            guideZoneObject.SetActive(true);
        }

        // Going back under the original parent at zero offset lets the bomb be reused. An object
        // that had no parent is destroyed instead.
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
