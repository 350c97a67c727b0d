/*
 * Flashes a sprite at the player's position in a color for coin, gold key or skill point pickups,
 * skill use, or damage, then returns to the default color after displayTime seconds. Each Display
 * call first cancels any pending reset, so a new flash replaces the previous one and restarts its
 * timer. The display moves to the player only when a Display method runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStateDisplay : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the last instance to wake is the one reached.
	/// </summary>
	public static PlayerStateDisplay			instance;
	
	[SerializeField]
	private Player								player;
	[SerializeField]
	private SpriteRenderer						mySpriteRenderer;
	[SerializeField]
	private Color								defaultColor			= Color.black;
	[SerializeField]
	private Color								pickCoinColor			= Color.yellow;
	[SerializeField]
	private Color								pickGoldKeyColor		= Color.yellow;
	[SerializeField]
	private Color								pickSkillPointColor		= Color.blue;
	[SerializeField]
	private Color								useSkillColor			= Color.green;
	[SerializeField]
	private Color								demagedColor			= Color.red;
	[SerializeField]
	private float								displayTime				= 0.1f;
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		DisplayDefault ();
	}

	void SetPositionToPlayer() {
		if (player == null) {
			// With no player assigned in the inspector, the PlayerTeam1 player is fetched from
			// GameManager and kept; if it is still null, the position is left unchanged.
			player = GameManager.instance.GetPlayer(Assets.Scripts.PlayerTeam.PlayerTeam1);
		}
		
		if (player != null) {
			transform.position = player.transform.position;
		}
	}

	public void DisplayDefault () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = defaultColor;
	}
	
	public void DisplayPickCoin () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = pickCoinColor;
		// With the default 0.1 the color resets after 0.1 s, unless another Display call cancels
		// the reset first.
		Invoke ("DisplayDefault", displayTime);
	}
	
	public void DisplayPickGoldKey () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = pickGoldKeyColor;
		Invoke ("DisplayDefault", displayTime);
	}
	
	public void DisplayPickSkillPoint () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = pickSkillPointColor;
		Invoke ("DisplayDefault", displayTime);
	}
	
	public void DisplayUseSkill () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = useSkillColor;
		Invoke ("DisplayDefault", displayTime);
	}
	
	public void DisplayDemaged () {
		CancelInvoke();
		SetPositionToPlayer();
		mySpriteRenderer.color = demagedColor;
		Invoke ("DisplayDefault", displayTime);
	}
}
