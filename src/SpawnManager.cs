/*
 * Runs timed spawning of enemies, ghosts, bosses and pickups while a round is active, using
 * absolute Time.time deadlines. GameEventManager events switch the static isSpawning flag and
 * reseed each deadline. Update then checks each deadline every frame, takes objects from
 * ObjectPoolManager pools and moves the deadline forward. In survival mode a boss must spawn
 * before ghosts begin, and SetLevel re-arms the boss; any other mode spawns points instead. The
 * mode is read on character selection, so CharSelect or PVPCharSelect must run before a start
 * event for Update to take the right branch.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start onward; if several instances
    /// exist, the last one to wake is kept.
    /// </summary>
    public static SpawnManager instance = null;

    /// <summary>
    /// Becomes true only at the end of Start, after every event handler is subscribed.
    /// </summary>
    public static bool isReady = false;

    /// <summary>
    /// Master gate checked first in Update; start events set it and ready, select and over events
    /// clear it.
    /// </summary>
    public static bool isSpawning = false;
    /// <summary>
    /// While true, SpawnBoss uses the dummy boss instead of reading bossSpawnArray; GameStart and
    /// PVPStart clear it.
    /// </summary>
    public static bool isTraning = false;
    
    /// <summary>
    /// In survival mode, ghosts spawn only while this is true; it is set by a successful SpawnBoss
    /// and cleared by SetLevel.
    /// </summary>
    bool isBossSpawned = false;

    int level = 0;
    /// <summary>
    /// Cap on active enemies; SetLevel recomputes it and PVPReady forces it to 1.
    /// </summary>
    int enemySpawnMaxCount = 3;

    /// <summary>
    /// Each next* value is an absolute Time.time deadline, and a spawn fires once Time.time passes
    /// it.
    /// </summary>
    float nextEnemySpawnTime = 0;
    float nextGhostSpawnTime = 0;
    float nextBossSpawnTime = 0;
    float nextCoinSpawnTime = 0;
    float nextSkillPointSpawnTime = 0;
    float nextPointSpawnTime = 0;

    /// <summary>
    /// Counts ghosts since the last boss and shortens each following ghost interval.
    /// </summary>
    int ghostSpawnCount = 0;
    /// <summary>
    /// Shuffled boss ids 1 to 5, built in GameStart and indexed by level.
    /// </summary>
    int[] bossSpawnArray;

    Assets.Scripts.GameMode gameMode;


    [Header("Enemy")]
    [SerializeField] bool isEnemySpawn = true;
    /// <summary>
    /// Base random delay window, narrowed by game difficulty in SetNextEnemySpawnTime.
    /// </summary>
    [SerializeField] Vector2 nextEnemySpawnTimeMinMax = new Vector2(4f, 7f);
    [SerializeField] int defaultEnemySpawnMaxCount = 3;
    [SerializeField] int enemySpawnMaxCountPerLevel = 1;

    [Header("Ghost")]
    [SerializeField] bool isGhostSpawn = true;
    [SerializeField] [Range(30f, 60f)] float ghostSpawnIntervalTime = 30;

    [Header("Boss")]
    [SerializeField] bool isBossSpawn = true;
    /// <summary>
    /// Also used as the denominator in GetBossSpawnTimeFillValue.
    /// </summary>
    [SerializeField] [Range(10f, 30f)] float bossSpawnIntervalTime = 20;

    [Header("Item")]
    [SerializeField] bool isItemSpawn = true;
    [SerializeField] Vector2 nextCoinSpawnTimeMinMax = new Vector2(12, 24);
    [SerializeField] Vector2 nextSkillPointSpawnTimeMinMax = new Vector2(10, 10);
    [SerializeField] Vector2 nextPointSpawnTimeMinMax = new Vector2(1, 1);

    /// <summary>
    /// Radius of the circle, centred on the world origin, used for random item positions.
    /// </summary>
    [SerializeField] float itemSpawninsideUnitCircleWidth = 4.7f;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the static event holds no handler of a
        // destroyed manager.
        GameEventManager.GuideTraningStart += GuideTraningStart;
        GameEventManager.TraningStart += TraningStart;
        GameEventManager.CharSelect += CharSelect;
		GameEventManager.GameReady += GameReady;
        GameEventManager.GameStart += GameStart;
        GameEventManager.SetLevel += SetLevel;
        GameEventManager.GameOver += GameOver;

        GameEventManager.PVPCharSelect += PVPCharSelect;
        GameEventManager.PVPReady += PVPReady;
        GameEventManager.PVPStart += PVPStart;
        GameEventManager.PVPTimeOver += PVPTimeOver;

        isReady = true;
    }

    void OnDestroy()
    {
        GameEventManager.GuideTraningStart -= GuideTraningStart;
        GameEventManager.TraningStart -= TraningStart;
        GameEventManager.CharSelect -= CharSelect;
		GameEventManager.GameReady -= GameReady;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.SetLevel -= SetLevel;
        GameEventManager.GameOver -= GameOver;
        GameEventManager.PVPCharSelect -= PVPCharSelect;
        GameEventManager.PVPReady -= PVPReady;
        GameEventManager.PVPStart -= PVPStart;
        GameEventManager.PVPTimeOver -= PVPTimeOver;
    }

    void Update()
    {
        if (isSpawning == false)
            return;


        if (gameMode == Assets.Scripts.GameMode.Survival) // 생존 모드
        {
            // The boss has to appear before ghosts start, and each new level re-arms it.
            if(isBossSpawned == false)
            {
                if(isBossSpawn && nextBossSpawnTime < Time.time)
                {
                    // If the pool gives no boss, isBossSpawned stays false and the deadline stays
                    // past, so this branch runs again next frame.
                    SpawnBoss();

                    ghostSpawnCount = 0;
                    // Starts a fresh ghost cycle: with the count reset, the first ghost comes a
                    // full ghostSpawnIntervalTime after the boss.
                    SetNextGhostSpawnTime();
                }
            }
            else
            {
                if (isGhostSpawn && nextGhostSpawnTime < Time.time)
                {
                    SpawnGhost();

                    // Counted after spawning, so each later ghost arrives 5 seconds sooner than
                    // the one before.
                    ghostSpawnCount++;
                    SetNextGhostSpawnTime();
                }
            }
        }
        else // 점령 모드
        {
            if (isItemSpawn && nextPointSpawnTime < Time.time)
            {
                SpawnPoint();
                SetNextPointSpawnTime();
            }
        }


        if (isEnemySpawn && nextEnemySpawnTime < Time.time)
        {
            // The timer is advanced even when the cap is reached, so a skipped spawn waits a whole
            // new interval.
            if(ObjectPoolManager.instance.GetActiveEnemyCount() < enemySpawnMaxCount)
            {
                SpawnEnemy();
            }
            SetNextEnemySpawnTime();
        }


        if (isItemSpawn && nextCoinSpawnTime < Time.time)
        {
            SpawnCoin();
            SetNextCoinSpawnTime();
        }

        if (isItemSpawn && nextSkillPointSpawnTime < Time.time)
        {
            SpawnSkillPoint();
            SetNextSkillPointSpawnTime();
        }
    }


    /// <summary>
    /// Guided training uses fixed delays: enemies after 20 s, a skill point after 25 s, the boss
    /// after 35 s, and coins pushed 999999 s out.
    /// </summary>
    void GuideTraningStart()
    {
        isTraning = true;

        SetNextEnemySpawnTime(20);
        SetNextCoinSpawnTime(999999);
        SetNextSkillPointSpawnTime(25);
        SetNextBossSpawnTime(35);

        isSpawning = true;
    }
    /// <summary>
    /// Passing 0 selects the random or default branch, not an immediate spawn, so coins and the
    /// boss follow their normal intervals here.
    /// </summary>
    void TraningStart()
    {
        isTraning = true;

        SetNextEnemySpawnTime(3);
        SetNextCoinSpawnTime(0);
        SetNextSkillPointSpawnTime(1);
        SetNextBossSpawnTime(0);

        isSpawning = true;
    }

    /// <summary>
    /// The mode is read only here and in PVPCharSelect, and Update branches on it.
    /// </summary>
    void CharSelect()
    {
        gameMode = GameManager.instance.GetGameMode();

        isSpawning = false;
    }
    void GameReady()
    {
        isSpawning = false;
    }
    void GameStart()
    {
        isTraning = false;
        // Boss ids 1 to 5 are shuffled with a seed from 0 to 999, so the boss order varies between
        // games.
        bossSpawnArray = Utility.ShuffleArray(new int[] { 1, 2, 3, 4, 5 }, Random.Range(0, 1000));

        SetNextEnemySpawnTime(3);
        SetNextCoinSpawnTime();
        SetNextSkillPointSpawnTime();
        SetNextBossSpawnTime();

        isSpawning = true;
    }
    /// <summary>
    /// Example: level 2 with defaults 3 and 1 gives a cap of 3 + 2 * 1 = 5. Clearing isBossSpawned
    /// stops ghosts until the next boss appears.
    /// </summary>
    void SetLevel()
    {
        level = GameManager.instance.GetLevel();
        enemySpawnMaxCount = defaultEnemySpawnMaxCount + (level * enemySpawnMaxCountPerLevel);

        SetNextBossSpawnTime();
        SetNextEnemySpawnTime();

        isBossSpawned = false;
    }
    void GameOver()
    {
        isSpawning = false;
    }


    void PVPCharSelect()
    {
        gameMode = GameManager.instance.GetGameMode();

        isSpawning = false;
    }
    void PVPReady()
    {
        isSpawning = false;

        // The cap of 1 holds until SetLevel recomputes it.
        enemySpawnMaxCount = 1;
    }
    /// <summary>
    /// No boss deadline is set; points first appear after 3 s because this mode takes the point
    /// branch in Update.
    /// </summary>
    void PVPStart()
    {
        isTraning = false;

        SetNextEnemySpawnTime(5);
        SetNextCoinSpawnTime();
        SetNextSkillPointSpawnTime();
        SetNextPointSpawnTime(3);

        isSpawning = true;
    }
    void PVPPlay()
    {

    }
    void PVPTimeOver()
    {
        isSpawning = false;
    }




    /// <summary>
    /// A non-zero argument is a fixed delay from now; 0 picks a random delay that shrinks with
    /// difficulty.
    /// </summary>
    public void SetNextEnemySpawnTime(float _nextTime = 0)
    {
        if(_nextTime != 0) 
        {
            nextEnemySpawnTime = Time.time + _nextTime;
        }
        else
        {
            // Example: difficulty 2 gives min 4 - 0.4 = 3.6 and max 7 - 0.6 = 6.4 seconds.
            float nextMin = nextEnemySpawnTimeMinMax.x - (int)GameManager.instance.GetGameDifficulty() * 0.2f;
            float nextMax = nextEnemySpawnTimeMinMax.y - (int)GameManager.instance.GetGameDifficulty() * 0.3f;
            nextEnemySpawnTime = Time.time + Random.Range(nextMin, nextMax);
        }
    }
    /// <summary>
    /// When the pool returns null, nothing spawns and no sound plays.
    /// </summary>
    public void SpawnEnemy()
    {
        Enemy enemy = ObjectPoolManager.instance.GetPooledEnemy();

        if (enemy != null)
        {
            enemy.StartSpawnAnimation(-1);
            SoundManager.instance.PlayEnemySpawn();
            enemy.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Only a positive argument is used as a fixed delay; 0 or a negative value takes the
    /// count-based interval.
    /// </summary>
    public void SetNextGhostSpawnTime(float _time = 0)
    {
        if(_time > 0)
        {
            nextGhostSpawnTime = Time.time + _time;
        }
        else
        {
            // Example with interval 30: count 0 gives 30 s, count 3 gives 15 s, and from count 5
            // the clamp at 25 keeps a minimum gap of 5 s.
            nextGhostSpawnTime = Time.time + (ghostSpawnIntervalTime - Mathf.Clamp((ghostSpawnCount * 5f), 0, ghostSpawnIntervalTime - 5f));
        }
    }
    public void SpawnGhost()
    {
        Ghost ghost = ObjectPoolManager.instance.GetPooledGhost();

        if (ghost != null)
        {
            ghost.StartSpawnAnimation();
            SoundManager.instance.PlayGhostSpawn();
            ghost.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Only a positive argument is used as a fixed delay; otherwise the full bossSpawnIntervalTime
    /// is used.
    /// </summary>
    public void SetNextBossSpawnTime(float _nextTime = 0)
    {
        if(_nextTime > 0)
        {
            nextBossSpawnTime = Time.time + _nextTime;
        }
        else
        {
            nextBossSpawnTime = Time.time + bossSpawnIntervalTime;
        }
    }
    public void SpawnBoss()
    {
        int n = 0;
        // Outside training, level wraps over the five shuffled ids; level 7 reads index 7 % 5 = 2.
        if (isTraning == false)
        {
            n = bossSpawnArray[level % bossSpawnArray.Length];
        }

        Boss boss;
        // Id 0 is the dummy and ids 1 to 5 map to bosses A to E; any other id gives no boss.
        switch (n)
        {
            case 0:
                boss = ObjectPoolManager.instance.GetPooledBossDummy();
                break;

            case 1:
                boss = ObjectPoolManager.instance.GetPooledBossA();
                break;

            case 2:
                boss = ObjectPoolManager.instance.GetPooledBossB();
                break;

            case 3:
                boss = ObjectPoolManager.instance.GetPooledBossC();
                break;

            case 4:
                boss = ObjectPoolManager.instance.GetPooledBossD();
                break;

            case 5:
                boss = ObjectPoolManager.instance.GetPooledBossE();
                break;

            default:
                boss = null;
                break;
        }

        if (boss != null)
        {
            // Set only when a boss was actually obtained, which lets ghost spawning begin in
            // Update.
            isBossSpawned = true;
            boss.StartSpawnAnimation();
            boss.gameObject.SetActive(true);
            SoundManager.instance.PlayBossSpawn();
        }
    }
    /// <summary>
    /// Returns 0 right after a normal scheduling and rises to 1 at the deadline. Example: interval
    /// 20 with 5 s left gives 1 - 5/20 = 0.75. A fixed delay of 35 s gives 1 - 35/20 = -0.75 at
    /// first.
    /// </summary>
    public float GetBossSpawnTimeFillValue()
    {
        if (nextBossSpawnTime < Time.time)
        {
            return 1f;
        }
        else
        {
            return 1f - ((nextBossSpawnTime - Time.time) / bossSpawnIntervalTime);
        }
    }
    public void SetNextCoinSpawnTime(float _nextTime = 0)
    {
        if(_nextTime != 0)
        {
            nextCoinSpawnTime = Time.time + _nextTime;
        }
        else
        {
            // The +0.1 widens the window, so equal bounds such as 10 and 10 still give a 10 to
            // 10.1 second range.
            nextCoinSpawnTime = Time.time + Random.Range(nextCoinSpawnTimeMinMax.x, nextCoinSpawnTimeMinMax.y + 0.1f);
        }
    }
    /// <summary>
    /// With a transform, the coin is placed at its position and SetCoin receives true; without one,
    /// it goes to a random point in the circle. _coinNum is passed on unchanged.
    /// </summary>
    public void SpawnCoin(Transform _posT = null, int _coinNum = 1)
    {
        Coin coin = ObjectPoolManager.instance.GetPooledCoin();
        if (coin != null)
        {
            Vector2 randomCirclePos = Random.insideUnitCircle * itemSpawninsideUnitCircleWidth;
            Vector2 pos;

            if (_posT != null)
            {
                pos = _posT.position;
            }
            else
            {
                pos = randomCirclePos;
            }




            coin.transform.position = pos;
            coin.SetCoin(_posT != null, _coinNum);
            coin.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Uses the same placement rule as SpawnCoin; Update in this class has no timer for gold keys.
    /// </summary>
    public void SpawnGoldKey(Transform _posT = null)
    {
        GoldKey goldKey = ObjectPoolManager.instance.GetPooledGoldKey();
        if (goldKey != null)
        {
            Vector2 randomCirclePos = Random.insideUnitCircle * itemSpawninsideUnitCircleWidth;
            Vector2 pos;

            if (_posT != null)
            {
                pos = _posT.position;
            }
            else
            {
                pos = randomCirclePos;
            }




            goldKey.transform.position = pos;
            goldKey.SetGoldKey(_posT != null);
            goldKey.gameObject.SetActive(true);
        }
    }
    public void SetNextSkillPointSpawnTime(float _nextTime = 0)
    {
        if(_nextTime != 0)
        {
            nextSkillPointSpawnTime = Time.time + _nextTime;
        }
        else
        {
            nextSkillPointSpawnTime = Time.time + Random.Range(nextSkillPointSpawnTimeMinMax.x, nextSkillPointSpawnTimeMinMax.y + 0.1f);
        }
    }
    /// <summary>
    /// Skill points always appear at a random point in the circle.
    /// </summary>
    public void SpawnSkillPoint()
    {
        SkillPoint skillPoint = ObjectPoolManager.instance.GetPooledSkillPoint();
        if (skillPoint != null)
        {
            Vector2 randomCirclePos = Random.insideUnitCircle * itemSpawninsideUnitCircleWidth;
    
            skillPoint.transform.position = randomCirclePos;
            skillPoint.gameObject.SetActive(true);
        }
    }

    public void SetNextPointSpawnTime(float _nextTime = 0)
    {
        if (_nextTime != 0)
        {
            nextPointSpawnTime = Time.time + _nextTime;
        }
        else
        {
            nextPointSpawnTime = Time.time + Random.Range(nextPointSpawnTimeMinMax.x, nextPointSpawnTimeMinMax.y + 0.1f);
        }
    }
    /// <summary>
    /// Points spawn only in the non-survival branch of Update.
    /// </summary>
    public void SpawnPoint()
    {
        Point point = ObjectPoolManager.instance.GetPooledPoint();
        if (point != null)
        {
            Vector2 randomCirclePos = Random.insideUnitCircle * itemSpawninsideUnitCircleWidth;

            point.transform.position = randomCirclePos;
            point.SetInit(1);
            point.gameObject.SetActive(true);
        }
    }
}
