/*
 * Keeps one list of prefab copies for each spawnable kind (enemies, ghosts, six boss types,
 * bullets, charms, laser aims, coins, gold keys, skill points, points) and hands parked copies out
 * again instead of creating new ones. Awake publishes the component through the static instance
 * field. Start fills each list through its GetPooled method with the instantiate flag set, names
 * every copy, parks them with SetPoolingAll and then raises isReady. Later GetPooled calls return
 * the first inactive entry moved to poolTPos, or a new copy while the list is under its cap, or
 * null once it is full. Callers park objects again with SetPooling, and the active counters change
 * only through the Modification methods.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Must sit in the scene as a component; every pooled copy is a scene object made with Instantiate,
/// and nothing in this class destroys them.
/// </summary>
public class ObjectPoolManager : MonoBehaviour {

	[Header("Enemy")]
    #region Enemy
	[SerializeField] Enemy enemyPrefab;		// 풀링 대상 오브젝트

    /// <summary>
    /// Upper bound on enemyPoolSList.Count; once the list holds this many, GetPooledEnemy returns
    /// null rather than instantiating.
    /// </summary>
    [SerializeField] protected int enemyMaxCount = 20;				// 생성 갯수
    /// <summary>
    /// Must not exceed enemyMaxCount, otherwise GetPooledEnemy returns null inside Start and the
    /// name assignment there has no object to name.
    /// </summary>
    [SerializeField] protected int enemyInstantiatedStartCount = 20;	// 초기 생성 갯수

    /// <summary>
    /// GetPooledEnemy and SetPooling do not change this value; it moves only through
    /// ModificationActiveEnemyCount, so callers keep it in step with what they spawn and park.
    /// </summary>
    protected int activeEnemyCount = 0;							// 활성화된 (풀에서 꺼내진) 오브젝트 갯수
    /// <summary>
    /// Entries are only ever appended and never removed, so a list index stays bound to the same
    /// enemy for the life of the manager.
    /// </summary>
    protected List<Enemy> enemyPoolSList = new List<Enemy> ();	// 오브젝트 리스트
    #endregion
    [Header("Ghost")]
    #region Ghost
    [SerializeField] Ghost ghostPrefab;

    /// <summary>
    /// With cap and start count both at 5, Start fills the ghost list to its limit, so later
    /// GetPooledGhost calls can only reuse an inactive ghost or return null.
    /// </summary>
    [SerializeField] protected int ghostMaxCount = 5;
    [SerializeField] protected int ghostInstantiatedStartCount = 5;

    protected int activeGhostCount = 0;
    protected List<Ghost> ghostPoolSList = new List<Ghost>();
    #endregion
    [Header("Boss Type Dummy")]
    #region Boss Type Dummy
    [SerializeField] Boss bossDummyPrefab;

    /// <summary>
    /// Each boss type has its own prefab and a default cap of one, so at most one copy of each type
    /// exists and its GetPooled method returns null while that copy is active.
    /// </summary>
    [SerializeField] protected int bossDummyMaxCount = 1;
    [SerializeField] protected int bossDummyInstantiatedStartCount = 1;
    #endregion
    [Header("Boss Type A")]
    #region Boss Type A
    [SerializeField] Boss bossAPrefab;

    [SerializeField] protected int bossAMaxCount = 1;
    [SerializeField] protected int bossAInstantiatedStartCount = 1;
    #endregion
    [Header("Boss Type B")]
    #region Boss Type B
    [SerializeField] Boss bossBPrefab;

    [SerializeField] protected int bossBMaxCount = 1;
    [SerializeField] protected int bossBInstantiatedStartCount = 1;
    #endregion
    [Header("Boss Type C")]
    #region Boss Type C
    [SerializeField] Boss bossCPrefab;

    [SerializeField] protected int bossCMaxCount = 1;
    [SerializeField] protected int bossCInstantiatedStartCount = 1;
    #endregion
    [Header("Boss Type D")]
    #region Boss Type D
    [SerializeField] Boss bossDPrefab;

    [SerializeField] protected int bossDMaxCount = 1;
    [SerializeField] protected int bossDInstantiatedStartCount = 1;
    #endregion
    [Header("Boss Type E")]
    #region Boss Type E
    [SerializeField] Boss bossEPrefab;

    [SerializeField] protected int bossEMaxCount = 1;
    [SerializeField] protected int bossEInstantiatedStartCount = 1;
    #endregion
    /// <summary>
    /// The six boss lists are filled and searched separately, one per boss prefab, while all boss
    /// types share the single activeBossCount below.
    /// </summary>
    protected List<Boss> bossDummyPoolSList = new List<Boss>();
    protected List<Boss> bossAPoolSList = new List<Boss>();
    protected List<Boss> bossBPoolSList = new List<Boss>();
    protected List<Boss> bossCPoolSList = new List<Boss>();
    protected List<Boss> bossDPoolSList = new List<Boss>();
    protected List<Boss> bossEPoolSList = new List<Boss>();
    protected int activeBossCount = 0;
    [Header("Bullet")]
    #region Bullet
    [SerializeField] Bullet bulletPrefab;

    /// <summary>
    /// With 200 as both cap and start count, the bullet list is full right after Start, so a burst
    /// that needs more than 200 live bullets gets null from GetPooledBullet.
    /// </summary>
    [SerializeField] protected int bulletMaxCount = 200;
    [SerializeField] protected int bulletInstantiatedStartCount = 200;

    protected int activeBulletCount = 0;
    protected List<Bullet> bulletPoolSList = new List<Bullet>();
    #endregion
    [Header("Charm")]
    #region Charm
    [SerializeField] Bullet charmPrefab;

    /// <summary>
    /// Charms use the Bullet type but their own prefab and list, so GetPooledBullet never hands out
    /// a charm and the reverse is also true.
    /// </summary>
    [SerializeField] protected int charmMaxCount = 20;
    [SerializeField] protected int charmInstantiatedStartCount = 20;

    /// <summary>
    /// Charms have no active counter of their own.
    /// </summary>
    protected List<Bullet> charmPoolSList = new List<Bullet>();
    #endregion
    [Header("LaserAim")]
    #region LaserAim
    [SerializeField] LaserAim laserAimPrefab;

    /// <summary>
    /// Same cap-and-prefill pair as the other kinds; 10 laser aims are created in Start and no more
    /// are ever made.
    /// </summary>
    [SerializeField] protected int laserAimMaxCount = 10;
    [SerializeField] protected int laserAimInstantiatedStartCount = 10;

    protected int activeLaserAimCount = 0;
    protected List<LaserAim> laserAimPoolSList = new List<LaserAim>();
    #endregion
    [Header("Coin")]
    #region Coin
    [SerializeField] Coin coinPrefab;

    /// <summary>
    /// Start creates all 30 coins, so the coin list is at its cap from the beginning.
    /// </summary>
    [SerializeField] protected int coinMaxCount = 30;
    [SerializeField] protected int coinInstantiatedStartCount = 30;

    protected int activeCoinCount = 0;
    protected List<Coin> coinPoolSList = new List<Coin>();
    #endregion
    [Header("GoldKey")]
    #region GoldKey
    [SerializeField] GoldKey goldKeyPrefab;

    /// <summary>
    /// A single gold key copy; while it is active, GetPooledGoldKey returns null.
    /// </summary>
    [SerializeField] protected int goldKeyMaxCount = 1;
    [SerializeField] protected int goldKeyInstantiatedStartCount = 1;

    protected int activeGoldKeyCount = 0;
    protected List<GoldKey> goldKeyPoolSList = new List<GoldKey>();

    /// <summary>
    /// Static so other code can poll it without a reference; it turns true only at the end of
    /// Start, after every list has been filled and parked, and nothing here sets it back to false.
    /// </summary>
    public static bool isReady = false;
    #endregion
    [Header("SkillPoint")]
    #region SkillPoint
    [SerializeField] SkillPoint skillPointPrefab;

    /// <summary>
    /// A single skill point copy, created in Start.
    /// </summary>
    [SerializeField] protected int skillPointMaxCount = 1;
    [SerializeField] protected int skillPointInstantiatedStartCount = 1;

    protected int activeSkillPointCount = 0;
    protected List<SkillPoint> skillPointPoolSList = new List<SkillPoint>();
    #endregion
    [Header("Point")]
    #region Point
    [SerializeField] Point pointPrefab;

    /// <summary>
    /// A single point copy, created in Start.
    /// </summary>
    [SerializeField] protected int pointMaxCount = 1;
    [SerializeField] protected int pointInstantiatedStartCount = 1;

    protected int activePointCount = 0;
    protected List<Point> pointPoolSList = new List<Point>();
    #endregion

    [Header("Public")]
    public static ObjectPoolManager instance = null;
    /// <summary>
    /// Parking spot for both handed-out and returned objects; the GetPooled methods pass it through
    /// a Vector2 and so drop its z, while SetPooling and SetPoolingAll use all three components.
    /// </summary>
    public Vector3 poolTPos = new Vector3(0.0f, 100.0f, 0.0f);

    /// <summary>
    /// Awake runs before any Start, so other components can reach instance in their own Start, but
    /// the lists are only filled once this manager's Start has run.
    /// </summary>
    void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Prefill order matters: each loop forces new copies, the names are set on the returned
	/// objects, then SetPoolingAll parks them and only after that isReady is raised.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < enemyInstantiatedStartCount; ++i)
		{
			// Passing true skips the search for inactive entries, so every pass creates a new copy
			// until the start count or the cap is reached.
			Enemy item = GetPooledEnemy(true);
			item.name = "Enemy_" + i;				// "ObjectName_ListIndex" 형태의 이름
		}
        // Same prefill pattern for ghosts.
        for (int i = 0; i < ghostInstantiatedStartCount; ++i)
        {
            Ghost item = GetPooledGhost(true);
            item.name = "Ghost_" + i;
        }
        // Boss prefills, one loop per boss prefab, each bounded by its own start count and cap.
        for (int i = 0; i < bossDummyInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossDummy(true);
            item.name = "BossDummy_" + i;
        }
        for (int i = 0; i < bossAInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossA(true);
            item.name = "BossA_" + i;
        }
        for (int i = 0; i < bossBInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossB(true);
            item.name = "BossB_" + i;
        }
        for (int i = 0; i < bossCInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossC(true);
            item.name = "BossC_" + i;
        }
        for (int i = 0; i < bossDInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossD(true);
            item.name = "BossD_" + i;
        }
        for (int i = 0; i < bossEInstantiatedStartCount; ++i)
        {
            Boss item = GetPooledBossE(true);
            item.name = "BossE_" + i;
        }
        // Prefills 200 bullets by default, the largest pool here.
        for (int i = 0; i < bulletInstantiatedStartCount; ++i)
        {
            Bullet item = GetPooledBullet(true);
            item.name = "Bullet_" + i;
        }
        // Charm copies come from charmPrefab and go into charmPoolSList.
        for (int i = 0; i < charmInstantiatedStartCount; ++i)
        {
            Bullet item = GetPooledCharm(true);
            item.name = "Charm_" + i;
        }
        // Prefills laser aims.
        for (int i = 0; i < laserAimInstantiatedStartCount; ++i)
        {
            LaserAim item = GetPooledLaserAim(true);
            item.name = "LaserAim_" + i;
        }
        // Prefills coins.
        for (int i = 0; i < coinInstantiatedStartCount; ++i)
        {
            Coin item = GetPooledCoin(true);
            item.name = "Coin_" + i;
        }
        // Prefills the gold key.
        for (int i = 0; i < goldKeyInstantiatedStartCount; ++i)
        {
            GoldKey item = GetPooledGoldKey(true);
            item.name = "GoldKey_" + i;
        }
        // Prefills the skill point.
        for (int i = 0; i < skillPointInstantiatedStartCount; ++i)
        {
            SkillPoint item = GetPooledSkillPoint(true);
            item.name = "SkillPoint_" + i;
        }
        // Prefills the point.
        for (int i = 0; i < pointInstantiatedStartCount; ++i)
        {
            Point item = GetPooledPoint(true);
            item.name = "Point_" + i;
        }

        // New copies keep the prefab's active state; this deactivates any that came out active, so
        // every entry counts as free for the first GetPooled call.
        SetPoolingAll();

        // Set last, so anything checking isReady sees full lists of inactive objects.
        isReady = true;
    }

	#region Enemy

	/// <summary>
	/// Returns a parked enemy or a new copy, or null when all entries are active and the list is at
	/// enemyMaxCount. With cap 20 and 20 copies made in Start: if entry 3 is the first inactive
	/// one, it is moved to poolTPos and returned; if all 20 are active, the cap check returns null.
	/// The object is not activated here, so the caller switches it on.
	/// </summary>
	public Enemy GetPooledEnemy(bool _isInstantiate = false)
	{
		// Converting the Vector3 field to a Vector2 drops z, so the object lands at poolTPos with
		// z 0.
		Vector2 tPos = poolTPos;
		// Read from the prefab on every call, so a reused enemy loses any rotation it was given
		// while active.
		Quaternion rot = enemyPrefab.transform.rotation;

		if(!_isInstantiate)
		{
			// Linear scan in list order; the first inactive entry wins, and the cost grows with
			// the list, up to the cap.
			for(int i = 0; i < enemyPoolSList.Count; ++i)
			{
				// 비활성화 되어 있는 오브젝트라면 리턴
				if(!enemyPoolSList[i].gameObject.activeInHierarchy)
				{
					// The reused object is reset to the parking position and prefab rotation
					// before it is returned, so the caller always starts from the same pose.
					enemyPoolSList[i].transform.position = tPos;
					enemyPoolSList[i].transform.rotation = rot;

					return enemyPoolSList[i];
				}
			}
		}

		// Reached both when the flag forces a new copy and when the scan found nothing free;
		// callers have to handle the null result.
		if(enemyPoolSList.Count >= enemyMaxCount)
		{
			return null;
		}

		// 새로 인스턴스화
		var emptyOb = Instantiate(enemyPrefab);
		// A new copy gets the same parking position and rotation as a reused one.
		emptyOb.transform.position = tPos;
		emptyOb.transform.rotation = rot;

		// Appended only after a successful Instantiate, so Count equals the number of copies ever
		// made for this kind.
		enemyPoolSList.Add(emptyOb);

		// The copy keeps the prefab's active state; this method never calls SetActive.
		return emptyOb;
	}

    #endregion
    #region Ghost
    /// <summary>
    /// Same scan, cap check and instantiate steps as GetPooledEnemy, on ghostPoolSList and bounded
    /// by ghostMaxCount.
    /// </summary>
    public Ghost GetPooledGhost(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = ghostPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < ghostPoolSList.Count; ++i)
            {
                if (!ghostPoolSList[i].gameObject.activeInHierarchy)
                {
                    ghostPoolSList[i].transform.position = tPos;
                    ghostPoolSList[i].transform.rotation = rot;

                    return ghostPoolSList[i];
                }
            }
        }

        if (ghostPoolSList.Count >= ghostMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(ghostPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        ghostPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type Dummy
    /// <summary>
    /// Same steps as GetPooledEnemy for the dummy boss prefab; with a cap of one, it returns the
    /// single copy while it is inactive and null while it is active.
    /// </summary>
    public Boss GetPooledBossDummy(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossDummyPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossDummyPoolSList.Count; ++i)
            {
                if (!bossDummyPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossDummyPoolSList[i].transform.position = tPos;
                    bossDummyPoolSList[i].transform.rotation = rot;

                    return bossDummyPoolSList[i];
                }
            }
        }

        if (bossDummyPoolSList.Count >= bossDummyMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossDummyPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossDummyPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type A
    /// <summary>
    /// Same steps for the type A boss prefab, bounded by bossAMaxCount.
    /// </summary>
    public Boss GetPooledBossA(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossAPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossAPoolSList.Count; ++i)
            {
                if (!bossAPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossAPoolSList[i].transform.position = tPos;
                    bossAPoolSList[i].transform.rotation = rot;

                    return bossAPoolSList[i];
                }
            }
        }

        if (bossAPoolSList.Count >= bossAMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossAPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossAPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type B
    /// <summary>
    /// Same steps for the type B boss prefab, bounded by bossBMaxCount.
    /// </summary>
    public Boss GetPooledBossB(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossBPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossBPoolSList.Count; ++i)
            {
                if (!bossBPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossBPoolSList[i].transform.position = tPos;
                    bossBPoolSList[i].transform.rotation = rot;

                    return bossBPoolSList[i];
                }
            }
        }

        if (bossBPoolSList.Count >= bossBMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossBPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossBPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type C
    /// <summary>
    /// Same steps for the type C boss prefab, bounded by bossCMaxCount.
    /// </summary>
    public Boss GetPooledBossC(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossCPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossCPoolSList.Count; ++i)
            {
                if (!bossCPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossCPoolSList[i].transform.position = tPos;
                    bossCPoolSList[i].transform.rotation = rot;

                    return bossCPoolSList[i];
                }
            }
        }

        if (bossCPoolSList.Count >= bossCMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossCPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossCPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type D
    /// <summary>
    /// Same steps for the type D boss prefab, bounded by bossDMaxCount.
    /// </summary>
    public Boss GetPooledBossD(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossDPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossDPoolSList.Count; ++i)
            {
                if (!bossDPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossDPoolSList[i].transform.position = tPos;
                    bossDPoolSList[i].transform.rotation = rot;

                    return bossDPoolSList[i];
                }
            }
        }

        if (bossDPoolSList.Count >= bossDMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossDPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossDPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Boss Type E
    /// <summary>
    /// Same steps for the type E boss prefab, bounded by bossEMaxCount.
    /// </summary>
    public Boss GetPooledBossE(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bossEPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bossEPoolSList.Count; ++i)
            {
                if (!bossEPoolSList[i].gameObject.activeInHierarchy)
                {
                    bossEPoolSList[i].transform.position = tPos;
                    bossEPoolSList[i].transform.rotation = rot;

                    return bossEPoolSList[i];
                }
            }
        }

        if (bossEPoolSList.Count >= bossEMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bossEPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bossEPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Bullet
    /// <summary>
    /// Same steps for bullets; with 200 made in Start and a cap of 200, every call after Start
    /// either reuses an inactive bullet or returns null.
    /// </summary>
    public Bullet GetPooledBullet(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = bulletPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < bulletPoolSList.Count; ++i)
            {
                if (!bulletPoolSList[i].gameObject.activeInHierarchy)
                {
                    bulletPoolSList[i].transform.position = tPos;
                    bulletPoolSList[i].transform.rotation = rot;

                    return bulletPoolSList[i];
                }
            }
        }

        if (bulletPoolSList.Count >= bulletMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(bulletPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        bulletPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Charm
    /// <summary>
    /// Same steps as GetPooledBullet, but on charmPrefab and charmPoolSList, so the returned Bullet
    /// is always a charm copy.
    /// </summary>
    public Bullet GetPooledCharm(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = charmPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < charmPoolSList.Count; ++i)
            {
                if (!charmPoolSList[i].gameObject.activeInHierarchy)
                {
                    charmPoolSList[i].transform.position = tPos;
                    charmPoolSList[i].transform.rotation = rot;

                    return charmPoolSList[i];
                }
            }
        }

        if (charmPoolSList.Count >= charmMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(charmPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        charmPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region LaserAim
    /// <summary>
    /// Same steps for laser aims, bounded by laserAimMaxCount.
    /// </summary>
    public LaserAim GetPooledLaserAim(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = laserAimPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < laserAimPoolSList.Count; ++i)
            {
                if (!laserAimPoolSList[i].gameObject.activeInHierarchy)
                {
                    laserAimPoolSList[i].transform.position = tPos;
                    laserAimPoolSList[i].transform.rotation = rot;

                    return laserAimPoolSList[i];
                }
            }
        }

        if (laserAimPoolSList.Count >= laserAimMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(laserAimPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        laserAimPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Coin
    /// <summary>
    /// Same steps for coins, bounded by coinMaxCount.
    /// </summary>
    public Coin GetPooledCoin(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = coinPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < coinPoolSList.Count; ++i)
            {
                if (!coinPoolSList[i].gameObject.activeInHierarchy)
                {
                    coinPoolSList[i].transform.position = tPos;
                    coinPoolSList[i].transform.rotation = rot;

                    return coinPoolSList[i];
                }
            }
        }

        if (coinPoolSList.Count >= coinMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(coinPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        coinPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region GoldKey
    /// <summary>
    /// Same steps for the gold key, bounded by goldKeyMaxCount.
    /// </summary>
    public GoldKey GetPooledGoldKey(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = goldKeyPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < goldKeyPoolSList.Count; ++i)
            {
                if (!goldKeyPoolSList[i].gameObject.activeInHierarchy)
                {
                    goldKeyPoolSList[i].transform.position = tPos;
                    goldKeyPoolSList[i].transform.rotation = rot;

                    return goldKeyPoolSList[i];
                }
            }
        }

        if (goldKeyPoolSList.Count >= goldKeyMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(goldKeyPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        goldKeyPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region SkillPoint
    /// <summary>
    /// Same steps for skill points, bounded by skillPointMaxCount.
    /// </summary>
    public SkillPoint GetPooledSkillPoint(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = skillPointPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < skillPointPoolSList.Count; ++i)
            {
                if (!skillPointPoolSList[i].gameObject.activeInHierarchy)
                {
                    skillPointPoolSList[i].transform.position = tPos;
                    skillPointPoolSList[i].transform.rotation = rot;

                    return skillPointPoolSList[i];
                }
            }
        }

        if (skillPointPoolSList.Count >= skillPointMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(skillPointPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        skillPointPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion
    #region Point
    /// <summary>
    /// Same steps for points, bounded by pointMaxCount.
    /// </summary>
    public Point GetPooledPoint(bool _isInstantiate = false)
    {
        Vector2 tPos = poolTPos;
        Quaternion rot = pointPrefab.transform.rotation;

        if (!_isInstantiate)
        {
            for (int i = 0; i < pointPoolSList.Count; ++i)
            {
                if (!pointPoolSList[i].gameObject.activeInHierarchy)
                {
                    pointPoolSList[i].transform.position = tPos;
                    pointPoolSList[i].transform.rotation = rot;

                    return pointPoolSList[i];
                }
            }
        }

        if (pointPoolSList.Count >= pointMaxCount)
        {
            return null;
        }

        var emptyOb = Instantiate(pointPrefab);
        emptyOb.transform.position = tPos;
        emptyOb.transform.rotation = rot;

        pointPoolSList.Add(emptyOb);

        return emptyOb;
    }
    #endregion

    /// <summary>
    /// Reports only what callers have added through ModificationActiveEnemyCount, not a count of
    /// active list entries.
    /// </summary>
    public int GetActiveEnemyCount()
	{
		return activeEnemyCount;
	}
    /// <summary>
    /// Adds _count as given: the default 1 counts a spawn and -1 counts a return. There is no bound
    /// check, so unbalanced calls can push the value below zero or past the list size.
    /// </summary>
    public void ModificationActiveEnemyCount(int _count = 1)
    {
        activeEnemyCount += _count;
    }
    public int GetActiveGhostCount()
    {
        return activeGhostCount;
    }
    /// <summary>
    /// Same counter rules for ghosts.
    /// </summary>
    public void ModificationActiveGhostCount(int _count = 1)
    {
        activeGhostCount += _count;
    }
    /// <summary>
    /// One value for all six boss types together.
    /// </summary>
    public int GetActiveBossCount()
    {
        return activeBossCount;
    }
    /// <summary>
    /// Adds _count to the shared boss counter, with no bound check.
    /// </summary>
    public void ModificationActiveBossCount(int _count = 1)
    {
        activeBossCount += _count;
    }
    public int GetActiveBulletCount()
    {
        return activeBulletCount;
    }
    /// <summary>
    /// Same counter rules for bullets; charms are not counted here.
    /// </summary>
    public void ModificationActiveBulletCount(int _count = 1)
    {
        activeBulletCount += _count;
    }
    public int GetActiveLaserAimCount()
    {
        return activeLaserAimCount;
    }
    /// <summary>
    /// Same counter rules for laser aims.
    /// </summary>
    public void ModificationActiveLaserAimCount(int _count = 1)
    {
        activeLaserAimCount += _count;
    }
    public int GetActiveCoinCount()
    {
        return activeCoinCount;
    }
    /// <summary>
    /// Same counter rules for coins.
    /// </summary>
    public void ModificationActiveCoinCount(int _count = 1)
    {
        activeCoinCount += _count;
    }
    public int GetActiveGoldKeyCount()
    {
        return activeGoldKeyCount;
    }
    /// <summary>
    /// Same counter rules for the gold key.
    /// </summary>
    public void ModificationActiveGoldKeyCount(int _count = 1)
    {
        activeGoldKeyCount += _count;
    }
    public int GetActiveSkillPointCount()
    {
        return activeSkillPointCount;
    }
    /// <summary>
    /// Same counter rules for skill points.
    /// </summary>
    public void ModificationActiveSkillPointCount(int _count = 1)
    {
        activeSkillPointCount += _count;
    }

    /// <summary>
    /// Parks any object: deactivates it so the next GetPooled scan sees it as free, then moves it
    /// to poolTPos. It does not check which list the object belongs to and does not touch the
    /// active counters.
    /// </summary>
    public void SetPooling(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.transform.position = poolTPos;
    }

    /// <summary>
    /// Same as the GameObject overload, reached through the Transform.
    /// </summary>
    public void SetPooling(Transform _tr)
    {
        _tr.gameObject.SetActive(false);
        _tr.transform.position = poolTPos;
    }

    /// <summary>
    /// Parks every active entry of every list; Start calls it once after prefilling, and it can be
    /// called again to clear all spawned objects at once. Counters are left unchanged, so callers
    /// reset them separately.
    /// </summary>
    public void SetPoolingAll()
    {
        // Only entries active in the hierarchy are touched; ones already parked keep their
        // position.
        for (int i = 0; i < enemyPoolSList.Count; ++i)
        {
            if (enemyPoolSList[i].gameObject.activeInHierarchy)
            {
                enemyPoolSList[i].transform.position = poolTPos;
                enemyPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < ghostPoolSList.Count; ++i)
        {
            if (ghostPoolSList[i].gameObject.activeInHierarchy)
            {
                ghostPoolSList[i].transform.position = poolTPos;
                ghostPoolSList[i].gameObject.SetActive(false);
            }
        }
        // Boss entries are moved to poolTPos and then handed to the Boss's own SetPoolingSelf
        // instead of calling SetActive(false) here.
        for (int i = 0; i < bossDummyPoolSList.Count; ++i)
        {
            if (bossDummyPoolSList[i].gameObject.activeInHierarchy)
            {
                bossDummyPoolSList[i].transform.position = poolTPos;
                bossDummyPoolSList[i].SetPoolingSelf();
            }
        }
        for (int i = 0; i < bossAPoolSList.Count; ++i)
        {
            if (bossAPoolSList[i].gameObject.activeInHierarchy)
            {
                bossAPoolSList[i].transform.position = poolTPos;
                bossAPoolSList[i].SetPoolingSelf();
            }
        }
        for (int i = 0; i < bossBPoolSList.Count; ++i)
        {
            if (bossBPoolSList[i].gameObject.activeInHierarchy)
            {
                bossBPoolSList[i].transform.position = poolTPos;
                bossBPoolSList[i].SetPoolingSelf();
            }
        }
        for (int i = 0; i < bossCPoolSList.Count; ++i)
        {
            if (bossCPoolSList[i].gameObject.activeInHierarchy)
            {
                bossCPoolSList[i].transform.position = poolTPos;
                bossCPoolSList[i].SetPoolingSelf();
            }
        }
        for (int i = 0; i < bossDPoolSList.Count; ++i)
        {
            if (bossDPoolSList[i].gameObject.activeInHierarchy)
            {
                bossDPoolSList[i].transform.position = poolTPos;
                bossDPoolSList[i].SetPoolingSelf();
            }
        }
        for (int i = 0; i < bossEPoolSList.Count; ++i)
        {
            if (bossEPoolSList[i].gameObject.activeInHierarchy)
            {
                bossEPoolSList[i].transform.position = poolTPos;
                bossEPoolSList[i].SetPoolingSelf();
            }
        }
        // Bullets, charms and the remaining kinds below are parked the same way as enemies: moved,
        // then deactivated.
        for (int i = 0; i < bulletPoolSList.Count; ++i)
        {
            if (bulletPoolSList[i].gameObject.activeInHierarchy)
            {
                bulletPoolSList[i].transform.position = poolTPos;
                bulletPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < charmPoolSList.Count; ++i)
        {
            if (charmPoolSList[i].gameObject.activeInHierarchy)
            {
                charmPoolSList[i].transform.position = poolTPos;
                charmPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < laserAimPoolSList.Count; ++i)
        {
            if (laserAimPoolSList[i].gameObject.activeInHierarchy)
            {
                laserAimPoolSList[i].transform.position = poolTPos;
                laserAimPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < coinPoolSList.Count; ++i)
        {
            if (coinPoolSList[i].gameObject.activeInHierarchy)
            {
                coinPoolSList[i].transform.position = poolTPos;
                coinPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < goldKeyPoolSList.Count; ++i)
        {
            if (goldKeyPoolSList[i].gameObject.activeInHierarchy)
            {
                goldKeyPoolSList[i].transform.position = poolTPos;
                goldKeyPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < skillPointPoolSList.Count; ++i)
        {
            if (skillPointPoolSList[i].gameObject.activeInHierarchy)
            {
                skillPointPoolSList[i].transform.position = poolTPos;
                skillPointPoolSList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < pointPoolSList.Count; ++i)
        {
            if (pointPoolSList[i].gameObject.activeInHierarchy)
            {
                pointPoolSList[i].transform.position = poolTPos;
                pointPoolSList[i].gameObject.SetActive(false);
            }
        }
    }
}
