/*
 * Tints the character body through a _2dxFX_Color component in step with the game flow. Character
 * select, difficulty select, ready, start and continue restore the default color; a pending
 * continue prompt shows the groggy color; game over shows the die color. Handlers are added in
 * Start and removed in OnDestroy, so the static events never call a destroyed body.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour {

	[SerializeField]
	private _2dxFX_Color					FX_Color;
	
	[SerializeField]
	private Color							defaultColor		 = Color.white;
	[SerializeField]
	private Color							groggyColor			 = Color.white;
	[SerializeField]
	private Color							dieColor			 = Color.white;

	void Start () {
		GameEventManager.CharSelect			+= CharSelect;
		GameEventManager.DifficultySelect	+= DifficultySelect;
		GameEventManager.GameReady			+= GameReady;
		GameEventManager.GameStart			+= GameStart;
		GameEventManager.GameContinueAsk	+= GameContinueAsk;
		GameEventManager.GameContinue		+= GameContinue;
		GameEventManager.GameOver			+= GameOver;
	}

	void OnDestroy () {
		GameEventManager.CharSelect			-= CharSelect;
		GameEventManager.DifficultySelect	-= DifficultySelect;
		GameEventManager.GameReady			-= GameReady;
		GameEventManager.GameStart			-= GameStart;
		GameEventManager.GameContinueAsk	-= GameContinueAsk;
		GameEventManager.GameContinue		-= GameContinue;
		GameEventManager.GameOver			-= GameOver;
	}

	void Update () {

	}
	
	private void CharSelect () {
		SetColorDefault ();
	}
	
	private void DifficultySelect () {
		SetColorDefault ();
	}

	private void GameReady () {
		SetColorDefault ();
	}

	private void GameStart () {
		SetColorDefault ();
	}
	
	private void GameContinueAsk () {
		SetColorGroggy ();
	}
	
	private void GameContinue () {
		SetColorDefault ();
	}

	private void GameOver () {
		SetColorDie ();
	}
	
	void SetColorDefault () {
		// Only the effect's _Color field is written; all three colors come from the inspector.
		FX_Color._Color = defaultColor;
	}
	
	void SetColorGroggy () {
		FX_Color._Color = groggyColor;
	}
	
	void SetColorDie () {
		FX_Color._Color = dieColor;
	}
}
