// Scene 0 (the intro logo) and the gameplay half of scene 1: the managers, the pools' prefabs, the character list and the walls.
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using H = Build;

public static class Scenes
{
	public static void Register(bool pvp, bool debug)
	{
		SceneManager.RegisterScene(0, BuildIntro);
		SceneManager.RegisterScene(1, () => BuildGame(pvp, debug));
	}

	static void BuildIntro()
	{
		var logo = H.Make("Logo", null, typeof(SpriteRenderer), typeof(AudioSource), typeof(IntroductionScene));
		logo.GetComponent<SpriteRenderer>().sprite = S("Logo");
		var audio = logo.GetComponent<AudioSource>();
		audio.clip = new AudioClip { name = "Logo" };
		logo.GetComponent<IntroductionScene>().Set("audio", audio);
	}

	static void BuildGame(bool pvp, bool debug)
	{
		var gm = H.Add<GameManager>("GameManager", null).Set("isDebugMode", debug).Set("playGroundT", H.Make("PlayGround", null).transform)
			.Set("gameMode", pvp ? GameMode.PVP : GameMode.Normal)
			// a difficulty starts 5 levels above the one before: its display level 6 clears it (DataManager, MissionManager)
			.Set("difficultyLevels", new[] { 1, 6, 11, 16, 21 })
			.Set("difficultyLevelColors", new[] { Color.green, Color.yellow, new Color(1f, 0.5f, 0f), Color.red, Color.magenta })
			.Set("traningLevelColor", Color.white)
			.Set("characterList", Characters())
			.Set("playerSpawnPosition", new[] { new Vector3(0, -2, 0), new Vector3(0, 2, 0) })
			.Set("eventSystem", H.Add<EventSystem>("EventSystem", null));
		H.Add<DataManager>("DataManager", null);
		H.Add<ObjectPoolManager>("ObjectPoolManager", null)
			.Set("enemyPrefab", Enemy()).Set("ghostPrefab", Pooled<Ghost>("Ghost", "Ghost"))
			.Set("bossDummyPrefab", Boss("BossDummy", true, BossPassiveSkill.Cloaking, BulletType.Near))
			.Set("bossAPrefab", Boss("BossA", false, BossPassiveSkill.Cloaking, BulletType.LockOn))
			.Set("bossBPrefab", Boss("BossB", false, BossPassiveSkill.Reflect, BulletType.NearFireworks))
			.Set("bossCPrefab", Boss("BossC", false, BossPassiveSkill.Dash, BulletType.Homing))
			.Set("bossDPrefab", Boss("BossD", false, BossPassiveSkill.Cloaking, BulletType.Laser))
			.Set("bossEPrefab", Boss("BossE", false, BossPassiveSkill.Reflect, BulletType.Charm))
			.Set("bulletPrefab", Bullet("Bullet", typeof(CapsuleCollider2D), "normalCollider", true))
			.Set("charmPrefab", Bullet("Charm", typeof(BoxCollider2D), "charmCollider", false))
			.Set("laserAimPrefab", LaserAim())
			.Set("coinPrefab", Pooled<Coin>("Coin", null)).Set("goldKeyPrefab", Pooled<GoldKey>("GoldKey", null))
			.Set("skillPointPrefab", Pooled<SkillPoint>("SkillPoint", null)).Set("pointPrefab", Pooled<Point>("Point", null));
		H.Add<SpawnManager>("SpawnManager", null);
		var sound = H.Add<SoundManager>("SoundManager", null);
		sound.Set("efsAudioSrc", H.Add<AudioSource>("Effect", sound.transform)).Set("bgmAudioSrc", H.Add<AudioSource>("Bgm", sound.transform))
			.Set("sndBgm", new AudioClip { name = "Bgm" });
		H.Add<TimeManager>("TimeManager", null);
		H.Add<MissionManager>("MissionManager", null);
		H.Add<AdsManager>("AdsManager", null);
		H.Add<InAppPurchaser>("InAppPurchaser", null);
		H.Add<BossSpawnPoint>("BossSpawnPoint", null).transform.position = new Vector3(0, 3, 0);
		float r = gm.GetPlayStageRadiusWidth();
		foreach (var d in new[] { Vector2.up, -Vector2.up, Vector2.right, -Vector2.right })
		{
			var wall = H.Make("Wall", null, typeof(BoxCollider2D));
			wall.tag = "Wall";
			wall.layer = LayerMask.NameToLayer("Boundary Area");
			wall.transform.position = d * (r + 0.5f);
			wall.GetComponent<BoxCollider2D>().size = d.x == 0 ? new Vector2(2 * r + 2, 1) : new Vector2(1, 2 * r + 2);
		}

		SceneUI.Build(pvp, debug);
		gm.Set("uiManager2D", H.Find<UIManager>());
	}

	static Sprite S(string name) => new Sprite { name = name };

	static SpriteRenderer Gauge(SpriteRenderer r)
	{
		r.material = new Material { name = "Gauge" };
		return r;
	}

	static GameObject Inactive(string name, Transform parent)
	{
		var g = H.Make(name, parent);
		g.SetActive(false);
		return g;
	}

	static CircleCollider2D Area(GameObject g, float radius)
	{
		var c = g.GetComponent<CircleCollider2D>();
		c.isTrigger = true;
		c.radius = radius;
		return c;
	}

	// Four aim points one unit around parent, from the given angle on.
	static Transform[] Aims(Transform parent, float from)
	{
		var aims = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			aims[i] = H.Make("Aim", parent).transform;
			aims[i].localPosition = Quaternion.Euler(0, 0, from + 90 * i) * Vector3.up;
		}
		return aims;
	}

	// ---- the pools' prefabs: inactive, a sprite, a trigger collider, the tag the scripts check ----
	static T Pooled<T>(string name, string tag, Type collider = null) where T : Component
	{
		var g = GameObject.CreatePrefab(name);
		g.SetActive(false);
		if (tag != null) g.tag = tag;
		g.AddComponent<SpriteRenderer>().sprite = S(name);
		((Collider2D)g.AddComponent(collider ?? typeof(CircleCollider2D))).isTrigger = true;
		return g.AddComponent<T>();
	}

	static Enemy Enemy()
	{
		var e = Pooled<Enemy>("Enemy", "Enemy");
		return e.Set("sprRnders", new[] { e.GetComponent<SpriteRenderer>() }).Set("guageRnder", Gauge(H.Add<SpriteRenderer>("HpGauge", e.transform)))
			.Set("bulletDestroyEffectObj", Inactive("BulletDestroyEffect", e.transform));
	}

	// A boss (the dummy one is tagged Dummy: SkillDestroy reads a Boss off that tag), its passive skill's effect and its shoot skills.
	static Boss Boss(string name, bool dummy, BossPassiveSkill passive, BulletType shot)
	{
		var b = Pooled<Boss>(name, dummy ? "Dummy" : "Boss");
		b.Set("isDummy", dummy).Set("passiveSkill", passive).Set("demageSprRnders", new[] { b.GetComponent<SpriteRenderer>() })
			.Set("guageRnder", Gauge(H.Add<SpriteRenderer>("HpGauge", b.transform))).Set("bulletDestroyEffectObj", Inactive("BulletDestroyEffect", b.transform))
			.Set("shootSkills", new[] { BossSkill(b, shot) }).Set("easyShootSkills", new[] { BossSkill(b, BulletType.Near) });
		if (passive == BossPassiveSkill.Cloaking) b.Set("cloakingFX", b.gameObject.AddComponent<_2dxFX_NewTeleportation2>());
		if (passive == BossPassiveSkill.Reflect) b.Set("reflectFX", b.gameObject.AddComponent<_2dxFX_GoldFX>());
		if (passive == BossPassiveSkill.Dash) b.Set("dashAimObj", Inactive("DashAim", b.transform));
		return b;
	}

	// Enemy-team bullets at the player; one shot in 0.5 s keeps a 3 s burst inside the laser and charm pools (10, 20).
	static GameObject BossSkill(Boss boss, BulletType type) =>
		H.Add<SkillBulletFireForSeconds>("Skill" + type, boss.transform).Set("team", Team.Enemy).Set("bulletType", type).Set("secBetweenShots", 0.5f).gameObject;

	// The bullet pool's prefab carries the fireworks' aims (Bullet.Fire); charms never burst.
	static Bullet Bullet(string name, Type collider, string colliderField, bool fireworks)
	{
		var b = Pooled<Bullet>(name, name, collider);
		b.Set(colliderField, b.GetComponent(collider)).Set("mySpriteRenderer", b.GetComponent<SpriteRenderer>())
			.Set("flashColors", new[] { Color.red, Color.white });
		foreach (var side in new[] { "enemy", "player" })
			foreach (var kind in new[] { "Near", "Firework", "Homing", "Laser", "Charm" })
				b.Set(side + kind + "Spr", S(side + kind));
		return fireworks ? b.Set("fastBulletAims", Aims(b.transform, 0f)).Set("slowBulletAims", Aims(b.transform, 45f)) : b;
	}

	static LaserAim LaserAim()
	{
		var l = Pooled<LaserAim>("LaserAim", null);
		return l.Set("lineRenderer", l.gameObject.AddComponent<LineRenderer>()).Set("guageRnder", Gauge(l.GetComponent<SpriteRenderer>()));
	}

	// ---- the character list: every PurchaseCondition and HeroClass, every Skill* script ----
	static Player[] Characters() => new[]
	{
		Character("n_ch_0000_normal", HeroClass.Normal, PurchaseCondition.Playable, p =>
		{
			var s = Skill(p, "SkillBulletFire", typeof(SkillBulletFireForSeconds)).GetComponent<SkillBulletFireForSeconds>();
			return new[] { s.Set("player", p).Set("autoAimingTarget", AimingTarget.Enemy).Set("aims", Aims(s.transform, 0f)).gameObject };
		}),
		Character("a_ch_0003_normal", HeroClass.Normal, PurchaseCondition.PrizeAndInAppPurchase, p =>
		{
			var g = Skill(p, "SkillDestroy", typeof(CircleCollider2D), typeof(SkillDestroy));
			g.GetComponent<SkillDestroy>().Set("player", p).Set("collider", Area(g, 1.5f)).Set("isBoss", true).Set("isEnemy", true).Set("isEnemyBullet", true);
			return new[] { g };
		}),
		Character("d_ch_0003_unique", HeroClass.Unique, PurchaseCondition.PrizeAndInAppPurchase, p =>
		{
			var g = Skill(p, "SkillShield", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(SkillShield));
			Area(g, 0.6f);
			var shield = g.GetComponent<SkillShield>();
			var guages = new GameObject[4]; // index = guard count left (SetGuardCountDisplay), 3 down to 1
			for (int i = 0; i < guages.Length; i++)
				(guages[i] = H.Make("Guage" + i, g.transform, typeof(SpriteRenderer), typeof(SkillShieldGuage))).GetComponent<SkillShieldGuage>().Set("skillShield", shield);
			shield.Set("player", p).Set("mySpriteRenderer", g.GetComponent<SpriteRenderer>()).Set("defaultGuardCount", 3).Set("guardCountObjs", guages);
			return new[] { g };
		}),
		Character("i_ch_0003_legend", HeroClass.Legend, PurchaseCondition.PrizeAndInAppPurchase, p =>
		{
			var slow = H.Make("SkillInstall", p.transform, typeof(CircleCollider2D), typeof(SkillInstall));
			slow.tag = "TimeSlowArea";
			Area(slow, 1.5f);
			slow.GetComponent<SkillInstall>().Set("player", p).Set("isTrapMode", true);
			var bomb = Skill(p, "SkillItemBomb", typeof(CircleCollider2D), typeof(SkillItemBomb));
			bomb.GetComponent<SkillItemBomb>().Set("collider", Area(bomb, 1.5f));
			return new[] { slow, bomb };
		}),
		Character("n_ch_0006_unique", HeroClass.Unique, PurchaseCondition.OnlyInAppPurchase, p =>
		{
			var heal = Skill(p, "SkillHealing", typeof(SkillHealing));
			heal.GetComponent<SkillHealing>().Set("player", p);
			return new[] { Skill(p, "SkillTimeChanger", typeof(SkillTimeChanger)), heal };
		}),
	};

	static GameObject Skill(Player p, string name, params Type[] components)
	{
		var g = H.Make(name, p.transform, components);
		g.tag = "Skill";
		return g;
	}

	static Player Character(string indexName, HeroClass heroClass, PurchaseCondition purchase, Func<Player, GameObject[]> skills)
	{
		var g = GameObject.CreatePrefab(indexName);
		g.tag = "Player";
		var sr = g.AddComponent<SpriteRenderer>();
		sr.sprite = S(indexName);
		var body = g.AddComponent<CircleCollider2D>();
		body.radius = 0.2f;
		var p = g.AddComponent<Player>();
		g.AddComponent<PlayerBody>().Set("FX_Color", g.AddComponent<_2dxFX_Color>());
		var state = H.Make("StateDisplay", g.transform, typeof(SpriteRenderer), typeof(PlayerStateDisplay));
		state.GetComponent<PlayerStateDisplay>().Set("player", p).Set("mySpriteRenderer", state.GetComponent<SpriteRenderer>());
		var aura = H.Make("Aura", g.transform, typeof(SpriteRenderer), typeof(FlashColor));
		aura.GetComponent<FlashColor>().Set("mySpriteRenderer", aura.GetComponent<SpriteRenderer>()).Set("playerFlashColors", new[] { Color.white, Color.cyan });
		// the shield blocks in front (local up is the look direction); the body's small circle is hit from the sides and behind
		var shield = H.Make("Shield", g.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Shield));
		shield.transform.localPosition = new Vector3(0, 0.45f, 0);
		shield.GetComponent<Shield>().Set("mySpriteRenderer", shield.GetComponent<SpriteRenderer>());
		var block = shield.GetComponent<BoxCollider2D>();
		block.isTrigger = true;
		block.size = new Vector2(0.8f, 0.2f);

		var hp = GameObject.CreatePrefab("PlayerHp");
		var hpSr = hp.AddComponent<SpriteRenderer>();
		hp.AddComponent<FollowTarget>();
		var timer = GameObject.CreatePrefab("ContinueTimer");
		var timerSr = Gauge(timer.AddComponent<SpriteRenderer>());
		var dead = GameObject.CreatePrefab("CharacterDead");
		dead.AddComponent<FlashSprite>().Set("sprRnds", new[] { dead.AddComponent<SpriteRenderer>() });
		dead.AddComponent<CharacterDead>();

		return p.Set("heroClass", heroClass).Set("myCollider", body).Set("mySpriteRenderer", sr).Set("defaultSprite", sr.sprite)
			.Set("groggySprite", S(indexName + "Groggy")).Set("shieldObj", shield.GetComponent<Shield>()).Set("skillObjs", skills(p))
			.Set("bulletDestroyEffectObj", Inactive("BulletDestroyEffect", g.transform))
			.Set("playerHpPrefab", hp.AddComponent<PlayerHp>().Set("mySpriteRenderer", hpSr).Set("spritesOnOff", new[] { S("HpOff"), S("HpOn") }))
			// a sprite for every whole second a 5 s countdown reaches, 0 to 5 (ContinueTimer.Display)
			.Set("continueTimerPrefab", timer.AddComponent<ContinueTimer>().Set("guageRnder", timerSr)
				.Set("countNumberRnder", H.Add<SpriteRenderer>("Count", timer.transform))
				.Set("countNumberSprites", new[] { S("Count5"), S("Count4"), S("Count3"), S("Count2"), S("Count1"), S("Count0") }).gameObject)
			.Set("deadPrefab", dead).Set("indexName", indexName).Set("purchaseCondition", purchase);
	}
}
