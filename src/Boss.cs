/*
 * A pooled boss enemy chases the first-team player, fires skill objects on a level-dependent
 * random timer, and runs one passive skill (cloaking, reflect or dash) on a separate timer. Each
 * passive skill has a coroutine that turns it on and one that turns it off. OnEnable resets HP
 * from the game level and schedules the first passive skill, and Update drives movement and both
 * timers every frame. Player bullets and charms arrive through OnTriggerEnter2D and feed Damage.
 * At zero HP, Dead drops rewards, raises the game level and returns the object to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts;

[RequireComponent(typeof(Rigidbody2D))]
public class Boss : MonoBehaviour {
	[Header("Stat Set")]
	[SerializeField]
	private bool isDummy;
	[SerializeField]
	[Range(0f, 10f)]
	private int defaultCoinDropCount;
	[SerializeField]
	private GameObject[] shootSkills;
	[SerializeField]
	private GameObject[] easyShootSkills;
	[SerializeField]
	private GameObject destroyEffectObj;
	[SerializeField]
	private GameObject bulletDestroyEffectObj;

	[Header("Sprite Set")]
	[SerializeField]
	private SpriteRenderer[] demageSprRnders;
	[SerializeField]
	private SpriteRenderer guageRnder;

	[Header("Passive Skill Set")]
	[SerializeField]
	private BossPassiveSkill passiveSkill;
	[SerializeField]
	private _2dxFX_GoldFX reflectFX;
	[SerializeField]
	private _2dxFX_NewTeleportation2 cloakingFX;
	[SerializeField]
	private GameObject dashAimObj;
	[SerializeField]
	private GameObject shadowObj;
	/// <summary>
	/// Both are set in OnEnable; maxHp is the gauge denominator and the base of the kill score.
	/// </summary>
	private int hp;
	private int maxHp;

	private bool isShooting;
	private bool isMove = true;
	private float nextShootingSkillTime;
	private float nextPassiveSkillTime;

	private float moveFloat;

	[SerializeField]
	private int level = 1;
	[SerializeField]
	private int displayLevel = 1;
	[SerializeField]
	private float moveSpeed = 0.3f;
	[SerializeField]
	private Vector2 moveSpeedRange = new Vector2(0.3f, 0.8f);
	[SerializeField]
	private int defaultMaxHp = 10;
	[SerializeField]
	private int scorePerHp = 10;
	[SerializeField]
	[Range(0f, 100f)]
	private float defaultCoinDropProb = 100;
	/// <summary>
	/// Dead indexes this array by the game difficulty cast to int, so it needs an entry for every
	/// difficulty value in use.
	/// </summary>
	[SerializeField]
	private int[] bonusCoinDropCounts = new[] { 5, 10, 20, 50, 150 };
	[SerializeField]
	[Range(0f, 10f)]
	private float defaultGoldKeyDropProb = 1;

	/// <summary>
	/// Base minimum and maximum seconds between shots. SetNextShootingSkillTime lowers each by 0.1
	/// per displayLevel above 1, then clamps it to the two ranges below.
	/// </summary>
	[SerializeField]
	private Vector2 shootSkillIntervalTimeMinMax = new Vector2(8f, 10f);
	[SerializeField]
	private Vector2 shootSkillIntervalTimeMinRange = new Vector2(6f, 8f);
	[SerializeField]
	private Vector2 shootSkillIntervalTimeMaxRange = new Vector2(8f, 10f);

	[SerializeField]
	private GameObject shootSkill;
	private int shootSkillIdxNum = 0;
	private int easyShootSkillIdxNum = 0;

	[SerializeField]
	private Vector2 spawnPosition = new Vector2(0f, 0f);
	[SerializeField]
	private Color defaultColor = Color.white;
	[SerializeField]
	private Color demageColor = Color.red;
	private Player player;

	[SerializeField]
	[Range(0.001f, 60f)]
	private float passiveSkillStartDelayTime = 5;
	[SerializeField]
	private Vector2 passiveSkillIntervalTime = new Vector2(10f, 15f);
	[SerializeField]
	[Range(0.001f, 60f)]
	private float passiveSkillRetentionTime = 5;
	private bool isPassiveSkilling;
	private Coroutine passiveSkillCoroutine;
	private Coroutine unpassiveSkillCoroutine;

	/// <summary>
	/// Handlers are only removed in OnDestroy, not OnDisable, so a pooled boss still receives these
	/// events while inactive.
	/// </summary>
	void Start() {
		GameEventManager.TraningStart += TraningStart;
		GameEventManager.GameReady += GameReady;
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameContinueAsk += GameContinueAsk;
		GameEventManager.GameOver += GameOver;
		shootSkillIdxNum = 0;
		easyShootSkillIdxNum = 0;
	}

	void OnDestroy() {
		GameEventManager.TraningStart -= TraningStart;
		GameEventManager.GameReady -= GameReady;
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameContinueAsk -= GameContinueAsk;
		GameEventManager.GameOver -= GameOver;
	}

	void Update() {
		if (isMove) {
			if (player == null) {
				player = GameManager.instance.GetPlayer(PlayerTeam.PlayerTeam1);
			}

			if (player != null) {
				// MoveTowards never overshoots the player. The step per frame is moveSpeed times
				// the enemy time factor times deltaTime.
				transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed * TimeManager.instance.GetEnemyLifeTime() * Time.deltaTime);
			}
		}

		if (isShooting) {
			if (nextShootingSkillTime < Time.time) {
				Shoot();
				SetNextShootingSkillTime(0);
			}
		}

		// The passive timer is checked whether or not the boss is moving or shooting.
		if (nextPassiveSkillTime < Time.time) {
			UsePassiveSkill();
			SetNextPassiveSkillTime(0);
		}
	}

	void OnTriggerEnter2D(Collider2D _col) {
		if (_col.CompareTag("Bullet")) {
			Bullet bullet = _col.GetComponent<Bullet>();

			if (bullet.GetTeam() != Team.Enemy) {
				// Reflection only works once Gold is above 1, about halfway through
				// ReflectCoroutine's ramp from 0.001 to 2. The bullet switches to the enemy team
				// and is aimed one unit further along the line from the boss centre through the
				// bullet.
				if (passiveSkill == BossPassiveSkill.Reflect && reflectFX.Gold > 1f) {
					bullet.SetBullet(Team.Enemy, bullet.GetBulletType(), 0);
					Vector2 bulletTargetPosition = bullet.transform.position + (bullet.transform.position - transform.position).normalized;
					bullet.TargetPositionShot(bulletTargetPosition);
					SoundManager.instance.PlayShieldBlock();
				}
				else {
					// Turning the effect off and on again restarts it at the new position, even if
					// it is still playing.
					bulletDestroyEffectObj.SetActive(false);
					bulletDestroyEffectObj.transform.position = bullet.transform.position;
					bulletDestroyEffectObj.SetActive(true);
					CombatTextManager.instance.Show(bullet.GetPower().ToString(), bullet.transform.position, new Color(), 32, true, new Vector3(), 1f);
					Damage(bullet.GetPower());
					bullet.DestroySelf();
				}
			}
		}
		else if (_col.CompareTag("Charm")) {
			// Unlike the bullet branch, a charm is damaged against but left in place.
			Bullet charm = _col.GetComponent<Bullet>();

			if (charm.GetTeam() != Team.Enemy) {
				bulletDestroyEffectObj.SetActive(false);
				bulletDestroyEffectObj.transform.position = charm.transform.position;
				bulletDestroyEffectObj.SetActive(true);
				CombatTextManager.instance.Show(charm.GetPower().ToString(), charm.transform.position, new Color(), 32, true, new Vector3(), 1f);
				Damage(charm.GetPower());
			}
		}

		// This is a separate if, not an else-if, so contact with the player is checked on its own.
		// It ends cloaking.
		if (_col.CompareTag("Player")) {
			bulletDestroyEffectObj.SetActive(false);
			bulletDestroyEffectObj.transform.position = _col.transform.position;
			bulletDestroyEffectObj.SetActive(true);
			if (passiveSkill == BossPassiveSkill.Cloaking) {
				UnusePassiveSkill();
			}
		}
	}

	/// <summary>
	/// Runs on every spawn from the pool, so it restores the colour, the passive skill and the HP.
	/// </summary>
	void OnEnable() {
		ObjectPoolManager.instance.ModificationActiveBossCount(1);

		SetDefaultColor();
		InitPassiveSkill();
		SetNextPassiveSkillTime(passiveSkillStartDelayTime);

		if (destroyEffectObj != null) {
			destroyEffectObj.transform.position = transform.position;
			// The effect is re-parented here because Dead detaches it.
			destroyEffectObj.transform.parent = transform;
			destroyEffectObj.SetActive(false);
		}

		level = GameManager.instance.GetLevel();
		displayLevel = GameManager.instance.GetDisplayLevel();
		if (isDummy) {
			maxHp = 30;
			hp = 30;
		}
		else {
			// HP scales linearly with level; for example, the default 10 at level 3 gives 30.
			maxHp = defaultMaxHp * level;
			hp = defaultMaxHp * level;
		}
		HpGuageDisplay();

		if (isDummy) {
			PopupManager.instance.ShowGuidePopupBossSpawn();
		}

		if (shadowObj != null) {
			shadowObj.SetActive(false);
		}
	}

	void OnDisable() {
		ObjectPoolManager.instance.ModificationActiveBossCount(-1);
	}

	void TraningStart() {
		isShooting = true;
	}

	void GameReady() {
		isShooting = false;
	}

	void GameStart() {
		isShooting = true;
	}

	void GameContinueAsk() {
		if (passiveSkill == BossPassiveSkill.Cloaking) {
			UnusePassiveSkill();
		}
	}

	void GameOver() {
		isShooting = false;
		if (passiveSkill == BossPassiveSkill.Cloaking) {
			UnusePassiveSkill();
		}
	}

	/// <summary>
	/// Resets only the normal skill index, not the easy one. It places the boss at the spawn point
	/// and restarts movement and the shot timer with a fresh random interval.
	/// </summary>
	public void StartSpawnAnimation() {
		shootSkillIdxNum = 0;
		isMove = false;

		spawnPosition = BossSpawnPoint.instance.GetPosition();
		transform.position = spawnPosition;
		StartMovement();
		StartShootingTimer();
	}

	public void StartMovement() {
		isMove = true;
	}

	public void StopMovement() {
		isMove = false;
	}

	public void StartShootingTimer() {
		SetNextShootingSkillTime(0);
		isShooting = true;
	}

	public void StopShootingTimer() {
		isShooting = false;
	}

	void HpGuageDisplay() {
		// The float cast avoids integer division, which would give 0 for any hp below maxHp.
		guageRnder.material.SetFloat("_Fill", (float)hp / maxHp);
	}

	/// <summary>
	/// An argument of 0 means "pick randomly". The float Random.Range includes its upper bound, so
	/// with the default range the speed lands between 0.3 and 0.9.
	/// </summary>
	public void SetMoveSpeed(float _moveSpeed = 0f) {
		if (_moveSpeed != 0f) {
			moveSpeed = _moveSpeed;
		}
		else {
			moveSpeed = UnityEngine.Random.Range(moveSpeedRange.x, moveSpeedRange.y + 0.1f);
		}
	}

	/// <summary>
	/// A positive argument is a fixed delay. Anything else picks a random delay between the x and y
	/// of the interval.
	/// </summary>
	public void SetNextPassiveSkillTime(float _time = 0f) {
		if (_time > 0) {
			nextPassiveSkillTime = Time.time + _time;
		}
		else {
			float minTime = passiveSkillIntervalTime.x;
			float maxTime = passiveSkillIntervalTime.y;

			nextPassiveSkillTime = Time.time + UnityEngine.Random.Range(minTime, maxTime);
		}
	}

	/// <summary>
	/// Puts the effect value into its "off" state, then runs the matching undo coroutine.
	/// </summary>
	public void InitPassiveSkill() {
		if (passiveSkill == BossPassiveSkill.Cloaking) {
			cloakingFX._Fade = 0;
		}
		else if (passiveSkill == BossPassiveSkill.Reflect) {
			reflectFX.Gold = 0.001f;
		}
		else if (passiveSkill == BossPassiveSkill.Dash) {
			if (dashAimObj != null) {
				dashAimObj.SetActive(false);
			}
		}
		else {

		}

		UnusePassiveSkill();
	}

	public void UsePassiveSkill() {
		// Stopping everything first keeps only one passive coroutine running. The active check is
		// needed because Unity cannot start coroutines on an inactive object.
		StopAllCoroutines();

		if (!gameObject.activeInHierarchy) {
			return;
		}

		if (passiveSkill == BossPassiveSkill.Cloaking) {
			passiveSkillCoroutine = StartCoroutine(CloakingCoroutine());
			SoundManager.instance.PlayBossVoice();
		}
		else if (passiveSkill == BossPassiveSkill.Reflect) {
			passiveSkillCoroutine = StartCoroutine(ReflectCoroutine());
			SoundManager.instance.PlayBossVoice();
		}
		else if (passiveSkill == BossPassiveSkill.Dash) {
			passiveSkillCoroutine = StartCoroutine(DashCoroutine());
			SoundManager.instance.PlayBossVoice();
		}
		else {

		}
	}

	public void UnusePassiveSkill() {
		StopAllCoroutines();

		if (!gameObject.activeInHierarchy) {
			return;
		}

		if (passiveSkill == BossPassiveSkill.Cloaking) {
			unpassiveSkillCoroutine = StartCoroutine(UncloakingCoroutine());
		}
		else if (passiveSkill == BossPassiveSkill.Reflect) {
			unpassiveSkillCoroutine = StartCoroutine(UnreflectCoroutine());
		}
		else if (passiveSkill == BossPassiveSkill.Dash) {
			unpassiveSkillCoroutine = StartCoroutine(StopDashCoroutine());
		}
		else {

		}
	}

	/// <summary>
	/// Fades in by 0.01 per frame, roughly 100 frames to reach 1, with the gauge hidden. Below
	/// level 6 it then shows the shadow, holds for the retention time and chains into uncloaking.
	/// </summary>
	IEnumerator CloakingCoroutine() {
		isPassiveSkilling = true;

		if (guageRnder.gameObject.activeInHierarchy) {
			guageRnder.gameObject.SetActive(false);
		}

		if (shadowObj != null) {
			shadowObj.SetActive(false);
		}

		while (cloakingFX._Fade < 1f) {
			cloakingFX._Fade += 0.01f;
			yield return null;
		}

		if (shadowObj != null && GameManager.instance.GetLevel() < 6) {
			shadowObj.SetActive(true);
		}

		yield return new WaitForSeconds(passiveSkillRetentionTime);
		isPassiveSkilling = false;
		StartCoroutine(UncloakingCoroutine());
	}

	/// <summary>
	/// Reverses the fade at 0.01 per frame until _Fade is no longer positive. Only then does the HP
	/// gauge come back.
	/// </summary>
	IEnumerator UncloakingCoroutine() {
		isPassiveSkilling = false;

		if (shadowObj != null) {
			shadowObj.SetActive(false);
		}

		while (cloakingFX._Fade > 0) {
			cloakingFX._Fade -= 0.01f;
			yield return null;
		}
		if (!guageRnder.gameObject.activeInHierarchy) {
			guageRnder.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Rises by 0.02 per frame, roughly 100 frames from 0.001 to 2. It holds for the retention
	/// time, then chains into the undo.
	/// </summary>
	IEnumerator ReflectCoroutine() {
		isPassiveSkilling = true;

		while (reflectFX.Gold < 2f) {
			reflectFX.Gold += 0.02f;
			yield return null;
		}

		yield return new WaitForSeconds(passiveSkillRetentionTime);
		isPassiveSkilling = false;
		StartCoroutine(UnreflectCoroutine());
	}

	IEnumerator UnreflectCoroutine() {
		isPassiveSkilling = false;

		while (reflectFX.Gold > 0.001f) {
			// The clamp makes the value land exactly on 0.001, the value InitPassiveSkill treats
			// as "off".
			if (reflectFX.Gold - 0.02f < 0.001f) {
				reflectFX.Gold = 0.001f;
			}
			else {
				reflectFX.Gold -= 0.02f;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Detaches the aim marker and drops it at the player's position, then waits 1.5 s. Each frame
	/// it moves one fifth of the remaining gap, scaled by the enemy time factor. For example, a
	/// 10-unit gap closes by 2, then 1.6, and so on. The steps are per frame, not per second.
	/// </summary>
	IEnumerator DashCoroutine() {
		if (player != null) {
			dashAimObj.transform.parent = null;
			dashAimObj.transform.position = player.transform.position;
			dashAimObj.SetActive(true);
		}
		yield return new WaitForSeconds(1.5f);

		var transPos = (Vector2)transform.position;
		var endPos = (Vector2)dashAimObj.transform.position;

		// Stops once the boss is within 0.3 of the marker on both axes.
		while (transPos.x > endPos.x + 0.3f || transPos.x < endPos.x - 0.3f || transPos.y > endPos.y + 0.3f || transPos.y < endPos.y - 0.3f) {
			Vector3 newPos = (endPos - transPos) / 5 * TimeManager.instance.GetEnemyLifeTime();
			transform.position += newPos;
			transPos = transform.position;
			yield return null;
		}
		ClearDashAim();
	}

	IEnumerator StopDashCoroutine() {
		yield break;
	}

	/// <summary>
	/// Reattaches the marker to the boss and hides it. It is called at the end of a dash and before
	/// pooling.
	/// </summary>
	public void ClearDashAim() {
		if (dashAimObj != null) {
			dashAimObj.transform.parent = transform;
			dashAimObj.transform.position = transform.position;
			dashAimObj.SetActive(false);
		}
	}

	public void SetNextShootingSkillTime(float _time = 0f) {
		if (_time > 0) {
			nextShootingSkillTime = Time.time + _time;
		}
		else {
			// For example, displayLevel 11 gives a minimum of 8-1=7, kept within [6,8], and a
			// maximum of 10-1=9, kept within [8,10]. The result is a random delay between 7 and 9
			// s.
			float minTime = Mathf.Clamp(shootSkillIntervalTimeMinMax.x - (displayLevel - 1) * 0.1f, shootSkillIntervalTimeMinRange.x, shootSkillIntervalTimeMinRange.y);
			float maxTime = Mathf.Clamp(shootSkillIntervalTimeMinMax.y - (displayLevel - 1) * 0.1f, shootSkillIntervalTimeMaxRange.x, shootSkillIntervalTimeMaxRange.y);

			nextShootingSkillTime = Time.time + UnityEngine.Random.Range(minTime, maxTime);
		}
	}

	/// <summary>
	/// Below level 16, every shot also costs the boss 1 HP. Above level 5, or for the dummy, it
	/// cycles through shootSkills; levels 3 to 5 cycle easyShootSkills; levels 1 and 2 fire
	/// nothing. Each index wraps to 0 after the last entry.
	/// </summary>
	public void Shoot() {
		if (GameManager.instance.GetLevel() < 16) {
		    Damage(1);
		}

		if (GameManager.instance.GetLevel() > 5 || isDummy) {
			if (shootSkills.Length > 0) {
				shootSkill = shootSkills[shootSkillIdxNum];
			    shootSkill.SetActive(true);

			    if (shootSkillIdxNum >= (shootSkills.Length - 1)) {
				    shootSkillIdxNum = 0;
			    }
			    else {
				    shootSkillIdxNum++;
			    }
			}
		}
		else if (GameManager.instance.GetLevel() > 2) {
		    if (easyShootSkills.Length > 0) {
			    shootSkill = easyShootSkills[easyShootSkillIdxNum];
				shootSkill.SetActive(true);
			
			    if (easyShootSkillIdxNum >= (easyShootSkills.Length - 1)) {
				    easyShootSkillIdxNum = 0;
			    }
			    else {
				    easyShootSkillIdxNum++;
			    }
		    }
		}
	}

	void SetDefaultColor() {
		for (int i = 0; i < demageSprRnders.Length; i++) {
			demageSprRnders[i].color = defaultColor;
		}
	}

	/// <summary>
	/// Any hit that brings hp to 0 or below calls Dead. Otherwise the sprites flash the damage
	/// colour. CancelInvoke drops any pending reset, so repeated hits restart the 0.1 s flash.
	/// </summary>
	public void Damage(int _damage = 1) {
		hp -= _damage;
		SoundManager.instance.PlayDemaged();
		if (hp <= 0) {
			Dead();
		}
		else {
			for (int i = 0; i < demageSprRnders.Length; i++) {
				demageSprRnders[i].color = demageColor;
			}

			CancelInvoke();
			Invoke("SetDefaultColor", 0.1f);
		}
		HpGuageDisplay();
	}

	public void Dead() {
		// With the default 100% chance, the threshold is 100 + level, which is at least 101. That
		// beats any roll up to 100.1, so coins always drop. The count is the base plus
		// ceil(level/3); level 4 adds 2.
		float number = UnityEngine.Random.Range(0f, 100.1f);
		int spawnCoinCount = 0;
		if (isDummy) {
			spawnCoinCount = 5;
		}
		else if (number < defaultCoinDropProb + level) {
			spawnCoinCount = (int)(defaultCoinDropCount + Mathf.Ceil(level / 3f));
		}
		for (int i = 0; i < spawnCoinCount; i++) {
			SpawnManager.instance.SpawnCoin(transform);
		}
		if (bonusCoinDropCounts.Length > 0) {
			// Bonus coins drop whenever the array is non-empty, sized by difficulty.
			SpawnManager.instance.SpawnCoin(transform, bonusCoinDropCounts[(int)GameManager.instance.GetGameDifficulty()]);
		}
		number = UnityEngine.Random.Range(0f, 100.1f);
		// The key chance is the base plus 1.3 per difficulty step; for example, difficulty 2 with
		// the default base gives 3.6 out of a roll up to 100.1.
		if (number < defaultGoldKeyDropProb + ((int)GameManager.instance.GetGameDifficulty() * 1.3f) || isDummy) {
			SpawnManager.instance.SpawnGoldKey(transform);
		}

		if (destroyEffectObj != null) {
			// The effect is detached so it stays visible after the boss is pooled.
			destroyEffectObj.transform.parent = null;
			destroyEffectObj.transform.position = transform.position;
			destroyEffectObj.SetActive(true);
		}
		SoundManager.instance.PlayBossDead();
		GameManager.instance.LevelUp();

		if (isDummy) {
			PopupManager.instance.ShowGuidePopupBossDead();
		}
		else {
			DataManager.instance.AddDataKillBossCount(1);
			// Scores maxHp times scorePerHp; for example, 30 HP at 10 points each is 300.
			DataManager.instance.AddDataPlayScore(maxHp * scorePerHp);
		}
		GameManager.instance.CameraShake(1.5f);
		SetPoolingSelf();
	}

	public void SetPoolingSelf() {
		ClearDashAim();
		ObjectPoolManager.instance.SetPooling(gameObject);
	}
}
