/*
 * Sets up one difficulty button from the stored unlock state: when unlocked it shows the top score
 * group and enables the button; when locked it shows a lock icon and disables it.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts;
using Assets.Scripts.Managers;

public class UIDifficultyButtonControll : MonoBehaviour {

	[SerializeField]
	private GameDifficulty difficulty;

	[SerializeField]
	private bool isLockedHidden;

	[SerializeField]
	private GameObject topScoreGroup;

	[SerializeField]
	private GameObject lockIcon;

	[SerializeField]
	private Button myButton;

	public void SetInit () {
		bool isUnlock = DataManager.instance.GetUnlockedDifficultyLevel (difficulty);

		if (isUnlock) {
			topScoreGroup.SetActive (true);
			lockIcon.SetActive (false);
			myButton.interactable = true;
		} else {
			topScoreGroup.SetActive (false);
			lockIcon.SetActive (true);
			myButton.interactable = false;
			// Buttons marked this way also hide themselves when locked; SetInit never reactivates
			// the object, so callers must do that first.
			if (isLockedHidden) {
				gameObject.SetActive (false);
			}
		}
	}
}
