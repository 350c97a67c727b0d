/*
 * Drives a controllable character. Update reads input, or a scripted back-and-forth path in
 * preview, then moves and rotates the transform and counts down the timed knockback, freeze and
 * ghost states. Trigger contacts with walls, hostile projectiles, enemies and ghosts go through
 * Damage. In PVP, Damage moves score between the two teams; otherwise it lowers hp and leads to a
 * ghost period, groggy or death. A groggy player waits for Revive, which runs on a timer in
 * training or through the GameContinue event. SetInit must run before play because it caches the
 * game mode, resets hp, builds the HP symbols and picks preview or play mode.
 */
using UnityEngine;
using Assets.Scripts;

public class Player : MonoBehaviour {

	/// <summary>
	/// Awake overwrites this static reference, so with several players it holds whichever woke
	/// last.
	/// </summary>
	public static Player instance = null;

	/// <summary>
	/// Static, so it is shared by every Player: the training events set it and GameStart clears it.
	/// While set, a fatal hit goes groggy with an automatic revive, and the guide popups are shown.
	/// </summary>
	public static bool isTraning;

	[Tooltip("[중요] 캐릭터 등급")]
	[SerializeField]
	private HeroClass heroClass;
	[Header("Init Set")]
	[SerializeField]
	private PlayerTeam playerTeam;
	[SerializeField]
	private Collider2D myCollider;
	[SerializeField]
	private SpriteRenderer mySpriteRenderer;
	[SerializeField]
	private Sprite defaultSprite;
	[SerializeField]
	private Sprite groggySprite;
	[SerializeField]
	private PlayerHp playerHpPrefab;

	[Header("Other")]
	[SerializeField]
	private Shield shieldObj;
	[SerializeField]
	private GameObject[] skillObjs;
	[SerializeField]
	private GameObject bulletDestroyEffectObj;
	[SerializeField]
	private GameObject continueTimerPrefab;
	[SerializeField]
	private GameObject deadPrefab;
	// UI 갱신.
	UIHpGuageDisplay[] hpGuageDisplays;
	UISkillPointDisplay[] skillPointDisplays;

	[Header("Data Set")]
	[Tooltip("[중요] 캐릭터 고유 인덱스명 (사용자 프리팹 데이터 저장에 사용)")]
	[SerializeField]
	private string indexName = "-";
	[Tooltip("[중요] 캐릭터 이름")]
	[SerializeField]
	private string charName = "-";
	[Tooltip("[중요] 구매방식")]
	[SerializeField]
	private PurchaseCondition purchaseCondition = PurchaseCondition.OnlyInAppPurchase;
	[SerializeField]
	[Range(1.0f, 5.0f)]
	private float moveSpeed = 2.5f;
	[SerializeField]
	private int defaultMaxHp = 1;
	[SerializeField]
	private int maxSkillPoint = 50;
	[SerializeField]
	private Color spriteDefaultColor = Color.white;
	[SerializeField]
	private Color spriteGroggyColor = Color.white;

	[Header("ETC")]
	[SerializeField]
	private string description = string.Empty;

	/// <summary>
	/// Cached in SetInit. It decides between PVP scoring and hp loss in Damage, and whether extra
	/// hp and HP symbols apply.
	/// </summary>
	private GameMode gameMode;
	private Team team = Team.Player;
	private int hp;
	/// <summary>
	/// Equals defaultMaxHp plus additionalHp; Revive refills hp to it and Healing clamps to it.
	/// </summary>
	private int maxHp;
	private int additionalHp;
	private int skillPoint;
	private Vector3 lookDirection;
	/// <summary>
	/// Effective speed used by Update. SetFreeze sets it to zero, and it returns to moveSpeed when
	/// the freeze timer runs out.
	/// </summary>
	private float movementSpeed;

	private bool isPreviewMode;
	private float previewMoveDirection;
	private bool isSafeMode;
	private bool isFreezeMode;
	private bool isGhostMode;
	private bool isGroggyMode;
	private float freezeModeLimitTime;
	private float ghostModeLimitTime;
	/// <summary>
	/// Period of the on/off sprite toggle while ghosted.
	/// </summary>
	private float ghostModeFlashIntervalSec = 0.05f;
	private float ghostModeFlashTimer;
	private bool isSpriteEnabled = true;
	private bool isKnockbackMode;
	private float knockbackModeLimitTime;
	/// <summary>
	/// World point that knockback pulls toward; callers that pass no target leave it at the zero
	/// vector.
	/// </summary>
	private Vector2 knockbackTargetPos = Vector2.zero;
	
	private GameObject continueTimer;
	private GameObject deadSymbol;

	// pvp모드 플레이어들을 체인 형태로 연결해 놓고 스크롤이 처리되도록 트랜스폼 세팅해 둠.
	// 연결방식: 최종 플레이어 <- p HP1 <- p Hp2 <- 중간 플레이어 <- e Hp1 <- e Hp2 <- 최초 플레이어
	// 최종 플레이어 -> 최초 플레이어로 연결됨.
	Transform prevHpTargetT;	

	private int count;

	void Awake () {
		// Registered in Awake so other scripts can reach it in their own Start.
		instance = this;
	}

	void Start () {
		GameEventManager.GuideTraningStart			+= GuideTraningStart;
		GameEventManager.TraningStart				+= TraningStart;
		GameEventManager.GameStart					+= GameStart;
		GameEventManager.GameContinue				+= GameContinue;
		GameEventManager.PVPTimeOver				+= PVPTimeOver;
		
		// The renderer's scene color replaces the inspector value, and SetInit and Revive restore
		// this color.
		spriteDefaultColor = mySpriteRenderer.color;
	}

	void Update () {
		float x = 0, y = 0;
		if (isPreviewMode) {
			// Preview bounces between x = -2.8 and 2.8; direction stays 0 until PreviewMoveStart
			// sets it to 1.
			if (transform.position.x < -2.8f) {
				previewMoveDirection = 1;
			} else if (transform.position.x > 2.8f) {
				previewMoveDirection = -1;
			}
			x = previewMoveDirection;
        } else if (!isGroggyMode) {
            // PlayerTeam1 reads the primary axes and the other team reads the second set, which
            // lets two players share one device.
            if (playerTeam == PlayerTeam.PlayerTeam1) {
                x = ControlFreak2.CF2Input.GetAxis("Horizontal");
                y = ControlFreak2.CF2Input.GetAxis("Vertical");
            } else {
                x = ControlFreak2.CF2Input.GetAxis("Horizontal2");
                y = ControlFreak2.CF2Input.GetAxis("Vertical2");
			}
		}

		// 노크백.
		if (isKnockbackMode) {
			// The frame where the timer expires still applies one last pull step below.
			knockbackModeLimitTime -= Time.deltaTime;
			if (knockbackModeLimitTime <= 0) {
				SetUnknockbackMode();
			}
			Vector2 cTargetPos = transform.position;
			Vector2 tTargetPos = knockbackTargetPos;
			
			float offset = 0.3f;
			// Pulls only while outside a 0.3 box around the target on either axis. Each frame
			// covers 1/8 of the remaining gap, or 1/20 once hp is zero or less; a 1.6 gap on x
			// with hp > 0 moves 0.2.
			if (cTargetPos.x > tTargetPos.x + offset || cTargetPos.x < tTargetPos.x - offset ||
				cTargetPos.y > tTargetPos.y + offset || cTargetPos.y < tTargetPos.y - offset) {
				Vector3 v = (tTargetPos - cTargetPos)/(hp>0?8:20);
				transform.position += v;
				cTargetPos = transform.position;
			}

		// 노크백 아닐 때.
		} else {
			if (x != 0 || y != 0) {
				// Doubled input vector, used only to derive the facing angle.
				lookDirection = (y * Vector2.up + x * Vector2.right) * 2;

				// backDirection is simply -lookDirection; the +90 turns the sprite's up axis along
				// the input. Moving right gives atan2 = 180°, so the angle is 270°, which points
				// local up at +x.
				Vector2 backDirection = (transform.position - lookDirection) - transform.position;
				float angle = Mathf.Atan2(backDirection.y, backDirection.x) * Mathf.Rad2Deg + 90.0f;
				transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}
			// Speed is multiplied by TimeManager's player factor and by frame time, so movement is
			// per second.
			float moveX = x * movementSpeed * TimeManager.instance.GetPlayerLifeTime() * Time.deltaTime;
			float moveY = y * movementSpeed * TimeManager.instance.GetPlayerLifeTime() * Time.deltaTime;
			// World space keeps the rotation from bending the movement direction.
			transform.Translate(Vector3.right * moveX, Space.World);
			transform.Translate(Vector3.up * moveY, Space.World);
		}

		// When the freeze ends, speed comes back from moveSpeed, which SetMoveSpeed may have
		// changed during the freeze.
		if (isFreezeMode) {
			freezeModeLimitTime -= Time.deltaTime;
			if (freezeModeLimitTime <= 0) {
				isFreezeMode = false;
				movementSpeed = this.moveSpeed;
			}
		}

		if (isGhostMode) {
			ghostModeLimitTime -= Time.deltaTime;
			if (ghostModeLimitTime <= 0) {
				isGhostMode = false;
				SetSpriteEnable(true);
			} else if (ghostModeFlashTimer < Time.time) {
				SetSpriteEnable(!isSpriteEnabled);
				ghostModeFlashTimer = Time.time + ghostModeFlashIntervalSec;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		// Preview characters ignore every contact.
		if (isPreviewMode) {
			return;
		}

		// 벽이랑 부딪히면 데미지 1. 노크백
		if (col.CompareTag("Wall")) {
			// Wall contact is checked before the ghost/groggy guard, so the knockback still
			// happens then even though Damage ignores the hit outside PVP. With no target given,
			// the pull goes toward the world origin.
			Damage(1);
			if (isTraning) {
				PopupManager.instance.ShowGuidePopupWallTouch();
			}
			if (hp > 0) {
				SetKnockbackMode(0.05f);
			} else {
				SetKnockbackMode(0.01f);
			}
		}

		// Ghost and groggy skip all projectile and enemy contact below.
		if (isGhostMode || isGroggyMode) {
			return;
		}
		
		// Safe mode blocks projectiles only; enemy and ghost contact further down still hurts.
		if (!isSafeMode) {
			if (col.CompareTag("Bullet")) {
				Bullet bullet = col.GetComponent<Bullet>();
				// Enemy bullets always hurt and are destroyed. Player-team bullets hurt only when
				// fired by the other PlayerTeam, as in PVP.
				if (bullet.GetTeam() != Team.Player) {
					bulletDestroyEffectObj.SetActive(false);
					bulletDestroyEffectObj.transform.position = bullet.transform.position;
					bulletDestroyEffectObj.SetActive(true);
					if (!isGroggyMode) {
						Damage(1);
					}
					bullet.DestroySelf();
					if (isTraning) {
						PopupManager.instance.ShowGuidePopupHitBullet();
					}
				} else if (bullet.GetPlayerTeam() != playerTeam) {
					bulletDestroyEffectObj.SetActive(false);
					bulletDestroyEffectObj.transform.position = bullet.transform.position;
					bulletDestroyEffectObj.SetActive(true);
					if (!isGroggyMode) {
						Damage(1);
					}
					bullet.DestroySelf();
				}
			} else if (col.CompareTag("Charm")) {
				Bullet charm = col.GetComponent<Bullet>();
				if (charm.GetTeam() != Team.Player) {
					bulletDestroyEffectObj.SetActive(false);
					bulletDestroyEffectObj.transform.position = charm.transform.position;
					bulletDestroyEffectObj.SetActive(true);
					if (!isGroggyMode) {
						Damage(1);
					}
				}
			} else if (col.CompareTag("Laser")) {
				Bullet laser = col.GetComponent<Bullet>();
				if (laser.GetTeam() != Team.Player) {
					bulletDestroyEffectObj.SetActive(false);
					bulletDestroyEffectObj.transform.position = laser.transform.position;
					bulletDestroyEffectObj.SetActive(true);
					if (!isGroggyMode) {
						Damage(1);
					}
					if (isTraning) {
						PopupManager.instance.ShowGuidePopupHitLaser();
					}
				}
			}
		}

		// The knockback target lies 1.5 times the enemy-to-player offset beyond the player: with
		// the player at (0,0) and the enemy at (1,0), it is (-1.5,0).
		if (col.CompareTag("Enemy") | col.CompareTag("Boss")) {
			if (isTraning) {
				PopupManager.instance.ShowGuidePopupEnemyTouch();
			}
			Damage(1);
			
			Vector2 knockbackTargetPos = transform.position + (transform.position - col.transform.position) * 1.5f;
			SetKnockbackMode(0.1f, knockbackTargetPos);
		}

		// Same as enemy contact, and the touched ghost is also killed.
		if (col.CompareTag("Ghost")) {
			if (isTraning) {
				PopupManager.instance.ShowGuidePopupEnemyTouch();
			}
			Damage(1);
			
			Vector2 knockbackTargetPos = transform.position + (transform.position - col.transform.position) * 1.5f;
			SetKnockbackMode(0.1f, knockbackTargetPos);
				
			 Ghost ghost = col.GetComponent<Ghost>();
			ghost.Dead(true);
		}
	}

	void GuideTraningStart () {
		isTraning = true;
	}

	void TraningStart() {
		isTraning = true;
	}
	
	void GameStart () {
		// 훈련,이벤트 끝나고 본 게임 시작 다시 시작했을 때 추가 hp에 남아있는 값을 리셋.
		DataManager.instance.ResetAddionalHpData();
		isTraning = false;
	}

	/// <summary>
	/// continueCount 감소가 된 상황
	/// </summary>
	void GameContinue () {
		Revive ();
	}

	void PVPTimeOver() {
	}

	public void SetInit(bool _isPreviewMode, PlayerTeam _playerTeam = PlayerTeam.PlayerTeam1) {
		gameMode = GameManager.instance.GetGameMode();
		playerTeam = _playerTeam;

		// A trigger collider is needed for OnTriggerEnter2D to receive contacts.
		myCollider.isTrigger = true;
		SetUnknockbackMode();
		if (mySpriteRenderer) {
			mySpriteRenderer.sprite = defaultSprite;
			mySpriteRenderer.color = spriteDefaultColor;
		}

		// Must come before CreateHpSymbol, whose loop count is maxHp.
		ResetHp();

		if (gameMode == GameMode.TraditionalStandard) {
			CreateHpSymbol();
		}
		SetMoveSpeed(DataManager.instance.GetPlayerMoveSpeed());
		skillPoint = 0;
		isFreezeMode = false;
		isGhostMode = false;
		isGroggyMode = false;

		if (_isPreviewMode) {
			SetPreview();
		} else {
			SetPlayMode();
		}

		if (shieldObj != null) {
			shieldObj.SetInit(this, team, playerTeam);
		}
	}

	public void ResetHp () {
		// Extra hp is granted only in TraditionalStandard when DataManager reports it; with
		// defaultMaxHp 1 that gives 2.
		additionalHp = (gameMode == GameMode.TraditionalStandard) && DataManager.instance.GetAddionalHp() ? 1 : 0;
		hp = defaultMaxHp + additionalHp;
		maxHp = defaultMaxHp + additionalHp;
	}

	/// <summary>
	/// Spawns one symbol per max hp and chains them: the first follows the player and each later
	/// one follows the previous, numbered 1..maxHp. Every call creates a new set.
	/// </summary>
	private void CreateHpSymbol () {
		for (int j = 0; j < maxHp; j++) {
			PlayerHp playerHp = Instantiate(playerHpPrefab, transform.position, playerHpPrefab.transform.rotation, transform.parent);
			playerHp.SetInit(gameObject.GetComponent<Player>(), j + 1);
			FollowTarget followTarget = playerHp.GetComponent<FollowTarget>();
			if (j == 0) {
				followTarget.SetTarget(transform);
				prevHpTargetT = playerHp.transform;
			} else {
				followTarget.SetTarget(prevHpTargetT);     
				prevHpTargetT = playerHp.transform;
			}
		}
	}

	private void SetPlayMode () {
		// Clears preview invokes such as the repeating UseSkill.
		CancelInvoke();
		isPreviewMode = false;
        previewMoveDirection = 0;
    }

	private void SetPreview () {
		isPreviewMode = true;
        previewMoveDirection = 0;
        CancelInvoke();
		// Preview stands still for one second and then starts moving.
		Invoke ("PreviewMoveStart", 1.0f);
	}

    private void PreviewMoveStart()
    {
        previewMoveDirection = 1;
		CancelInvoke();
		// Once moving, it casts the skill after one second and then every seven seconds.
		InvokeRepeating("UseSkill", 1.0f, 7.0f);
	}

	public void SetMoveSpeed (float _speed) {
		moveSpeed = _speed;
		// During a freeze the new speed is only stored; Update applies it when the freeze ends.
		if (!isFreezeMode) {
			movementSpeed = moveSpeed;
		}
	}

	private void SetSpriteEnable (bool enable = true) {
		isSpriteEnabled = enable;
		mySpriteRenderer.enabled = isSpriteEnabled;
	}

	public void AddSkillPoint (int _skillPoint = 1) {
		if (isGroggyMode) {
			return;
		}
		// Clamped to 0..maxSkillPoint. Reaching the cap fires UseSkill, which resets the points to
		// 0: 49 + 3 clamps to 50 and casts.
		this.skillPoint = Mathf.Clamp (this.skillPoint + _skillPoint, 0, maxSkillPoint);
		if (this.skillPoint >= maxSkillPoint) {
			UseSkill ();
		}
	}

	public void SetFreeze (float _time = 0.04f) {
		movementSpeed = 0;
		// Durations are limited to 0.01–3 seconds.
		_time = Mathf.Clamp (_time, 0.01f, 3.0f);
		freezeModeLimitTime = _time;
		isFreezeMode = true;
	}

	public void SetGhost (float _time = 2.0f, bool _isMust = false) {
		// Groggy blocks ghosting unless it is forced, as Revive does.
		if (isGroggyMode && !_isMust) {
			return;
		}
		isGhostMode = true;
		ghostModeLimitTime = _time;
		// The first visibility toggle comes one interval after the start.
		ghostModeFlashTimer = Time.time + ghostModeFlashIntervalSec;
	}
	
	public void SetUnghost () {
		isGhostMode = false;
		ghostModeLimitTime = 0;
		SetSpriteEnable (true);
	}

	public void SetSafeMode () {
		isSafeMode = true;
	}

	public void SetUnsafeMode () {
		isSafeMode = false;
	}

	public void SetKnockbackMode (float _time  = 0.05f, Vector2 _targetPos = new Vector2()) {
		knockbackModeLimitTime = _time;
		knockbackTargetPos = _targetPos;
		isKnockbackMode = true;
	}
	
	public void SetUnknockbackMode () {
		isKnockbackMode = false;
		knockbackModeLimitTime = 0;
	}

	public void Damage (int _damage = 1) {
		if (isPreviewMode) {
			return;
		}

		// In PVP, hp is never touched and ghost or groggy gives no protection. The victim's team
		// loses _damage points, and the other team always gains exactly 1.
		if (gameMode == GameMode.PVP) {
			SoundManager.instance.PlayPlayerDemaged();
			DataManager.instance.AddDataPvpScore(-_damage, playerTeam);
			CombatTextManager.instance.Show("-" + _damage, transform.position, Color.magenta);
			DataManager.instance.AddDataPvpScore(1, (playerTeam == PlayerTeam.PlayerTeam1) ? PlayerTeam.PlayerTeam2 : PlayerTeam.PlayerTeam1);
		} else {
			if (isGhostMode || isGroggyMode) {
				return;
			}
			
			// Below this point, ghost and groggy have already been filtered out.
			hp -= _damage;
			if (hp <= 0) {
				// In training, zero hp always goes groggy. Otherwise a screenshot is taken and the
				// continue chance decides between groggy and death.
				if (isTraning) {
					Groggy();
				} else {
					GeneralShareManager.instance.TakeScreenShot();
					if (DataManager.instance.GetContinueChance ()) {
						Groggy();
					} else {
						Dead();
					}
				}
			} else {
				// A survivable hit starts the default two-second ghost period, during which
				// further damage is ignored.
				SoundManager.instance.PlayPlayerDemaged();
				SetGhost();
			}
			// Every non-PVP hit that passes the guard shakes the camera, the fatal one included.
			GameManager.instance.CameraShake(1.0f);
		}
	}

	public void Healing (int _addHp = 1) {
		if (gameMode == GameMode.PVP)
			return;

		// Kept within 0..maxHp; PVP has no hp to heal.
		hp = Mathf.Clamp (hp + _addHp, 0, maxHp);
	}

	public void Groggy () {
		if (isPreviewMode) {
			return;
		} else {
			// Ghosting is cleared first so the flashing stops with the sprite visible; StopSkill
			// also zeroes the skill points.
			SetUnghost();
			isGroggyMode = true;
			StopSkill();

			mySpriteRenderer.sprite = groggySprite;
			mySpriteRenderer.color = spriteGroggyColor;

			SoundManager.instance.PlayPlayerGroggy ();
			ShieldOff();
			// Drops pending invokes, such as preview skill casts, before scheduling the next step.
			CancelInvoke();
			if (isTraning) {
				// Training revives by itself after three seconds. Otherwise a timer appears after
				// two seconds and the continue prompt is raised; the revive then arrives through
				// GameContinue.
				Invoke ("Revive", 3.0f);
			} else {
				Invoke ("ShowContinueTimer", 2.0f);
				GameManager.instance.GameContinueAsk ();
			}
			if (DataManager.instance.GetUseVibrate () == true) {
				Handheld.Vibrate ();
			}
		}
	}

	private void ShowContinueTimer () {
		continueTimer = Instantiate (continueTimerPrefab, transform.position, continueTimerPrefab.transform.rotation, transform.parent);
	}

	public void Revive()
	{
		// The continue timer exists only if ShowContinueTimer has already run.
		if (continueTimer != null) {
			Destroy (continueTimer);
		}
		if (mySpriteRenderer) {
			mySpriteRenderer.sprite = defaultSprite;
			mySpriteRenderer.color = spriteDefaultColor;
		}

		hp = maxHp;
		ShieldOn();
		// Forced because isGroggyMode is still true here; clearing groggy after this call keeps
		// that order working. The result is five seconds of invulnerability.
		SetGhost (5.0f, true);
		isGroggyMode = false;
	}

	public void Dead()
	{
		if (isPreviewMode) {
			return;
		}

		if (continueTimer != null) {
			Destroy (continueTimer);
		}
		SetUnghost();
		StopSkill();
		SoundManager.instance.PlayPlayerDead ();
		// Deactivating the object stops Update and contact handling.
		deadSymbol = Instantiate (deadPrefab, transform.position, deadPrefab.transform.rotation, transform.parent);
		gameObject.SetActive (false);
		if (DataManager.instance.GetUseVibrate () == true) {
			Handheld.Vibrate ();
		}
		GameManager.instance.GameOver ();
	}
	
	public void UseSkill () {
		// Turning each object off and then on restarts it even if it was already active. With no
		// skill objects, nothing happens and the points are kept.
		if (skillObjs.Length > 0) {
			skillPoint = 0;

			for (int i=0 ; i<skillObjs.Length ; i++)
			{
								skillObjs[i].SetActive (false);
								skillObjs[i].SetActive (true);
			}
			SoundManager.instance.PlaySkillCast ();
			DataManager.instance.AddDataUseSkillCount (1);
		}
	}

	public void StopSkill () {
		// Also zeroes the skill points, so groggy and death lose any progress toward the next
		// cast.
		if (skillObjs.Length > 0) {
			skillPoint = 0;

			for (int i=0 ; i<skillObjs.Length ; i++)
			{
								skillObjs[i].SetActive (false);
			}
		}
	}

	public void ShieldOn () {
		if (shieldObj != null) {
			shieldObj.gameObject.SetActive (true);
		}
	}

	public void ShieldOff () {
		if (shieldObj != null) {
			shieldObj.gameObject.SetActive (false);
		}
	}

	public Transform GetTransform () {
		return transform;
	}

	public SpriteRenderer GetSpriteRenderer () {
		return mySpriteRenderer;
	}

	public Color GetSpriteDefaultColor () {
		return spriteDefaultColor;
	}

	public int GetDefaultMaxHp () {
		return defaultMaxHp;
	}

	public int GetHp () {
		return hp;
	}

	public int GetMaxHp () {
		return maxHp;
	}

	public int GetSkillPoint () {
		return skillPoint;
	}
	
	public int GetMaxSkillPoint () {
		return maxSkillPoint;
	}

	public string GetIndexName () {
		return indexName;
	}

	public HeroClass GetHeroClass () {
		return heroClass;
	}

	public string GetHeroClassColorIcon () {
		// Looks up the icon string by the numeric value of heroClass.
		return UICharacterData.instance.GetHeroClassIconColorStr((int)heroClass);
	}

	public string GetCharName () {
		return charName;
	}

	public PurchaseCondition GetPurchaseCondition () {
		return purchaseCondition;
	}

	public PlayerTeam GetPlayerTeam () {
		return playerTeam;
	}
}
