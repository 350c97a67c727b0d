/*
 * Reflects projectiles that hit the player's shield. Player.SetInit calls SetInit, which supplies
 * the owner and teams that the trigger handler relies on. An enemy bullet is handed to the player
 * team in PVE, or given this shield's PlayerTeam in other modes, then shot outward, counted in the
 * stats and flashed. A bullet from the opposing PlayerTeam is taken over and shot back without
 * stats. Every block briefly freezes the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts;

[RequireComponent (typeof (Rigidbody2D))]
public class Shield : MonoBehaviour {
	
	[SerializeField]
	private SpriteRenderer			mySpriteRenderer;
	
	private Player					player;
	private PlayerTeam				playerTeam;
	
	[SerializeField]
	private Color					playerTeamColor		 = Color.white;
	[SerializeField]
	private Color					playerBlockColor	 = Color.yellow;
	[SerializeField]
	private float					blockColorRetentionTime 	 = 0.1f;

	private Team team = Team.Player;

	void Start () {
		mySpriteRenderer.color = playerTeamColor;
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag("Bullet")) {
			Bullet bullet = col.gameObject.GetComponent<Bullet> ();
			if (bullet.GetTeam() == Team.Enemy) {
				player.SetFreeze ();
				if (GameManager.instance.GetGameMode () == GameMode.PVE) {
					// In PVE the bullet becomes player-owned under PlayerTeam1. Otherwise it stays
					// Team.Enemy but carries this shield's playerTeam and an extra true flag.
					bullet.SetBullet (Team.Player, bullet.GetBulletType (), 0, false, Assets.Scripts.PlayerTeam.PlayerTeam1);
				} else {
					bullet.SetBullet (Team.Enemy, bullet.GetBulletType (), 0, false, playerTeam, true);
				}
				// The aim point is one unit from the bullet along the parent-to-shield direction,
				// so the bullet flies outward. A shield directly above its parent adds (0,1).
				Vector2 calibratedPos = bullet.transform.position + (transform.position - transform.parent.position).normalized;
				bullet.TargetPositionShot (calibratedPos, 0);
                DataManager.instance.AddDataBlockingCount(1);
                DataManager.instance.AddDataPlayScore (1);
				SoundManager.instance.PlayShieldBlock ();
				// Only enemy blocks update stats and flash the block color.
				StartCoroutine (blockChangeColor ());
			} else if (bullet.GetTeam() == Team.Player && bullet.GetPlayerTeam () != playerTeam) {
				player.SetFreeze();
				bullet.SetBullet (Team.Player, bullet.GetBulletType (), 0, false, playerTeam);
				Vector2 calibratedPos = bullet.transform.position + (transform.position - transform.parent.position).normalized;
				bullet.TargetPositionShot (calibratedPos, 0);
				SoundManager.instance.PlayShieldBlock ();
			}
		}
	}
	
	private IEnumerator blockChangeColor () {
		mySpriteRenderer.color = playerBlockColor;
		// Restores the team color after the retention time, unless the object is disabled first.
		yield return new WaitForSeconds (blockColorRetentionTime);
		mySpriteRenderer.color = playerTeamColor;
	}

	public void SetInit (Player _player, Team _team = Team.Player, PlayerTeam _playerTeam = PlayerTeam.PlayerTeam1) {
		this.player = _player;
		this.team = _team;
		this.playerTeam = _playerTeam;
	}

	public Player GetPlayer () {
		if (player != null) {
			return player;
		}
		return null;
	}

	public PlayerTeam GetPlayerTeam() {
		if (player == null) {
			// Resolves the player lazily but returns the stored team, even when the lookup fails.
			player = GameManager.instance.GetPlayer(playerTeam);
		}
		
		return playerTeam;
	}
}
