/*
 * Hides the menu button while the difficulty list is open and restores it when the list closes.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Scripts;

public class UIDifficultySelect : MonoBehaviour {

	[SerializeField]
	private UIDifficultyButtonControll[] buttons;

	[SerializeField]
	private GameObject menuBtn;

	void OnEnable () {
		menuBtn.SetActive (false);
		if (GameManager.isManagerReady) {
			foreach(UIDifficultyButtonControll button in buttons) {
				// Reactivate the button first, since SetInit may hide a locked one.
				button.gameObject.SetActive (true);
				button.SetInit ();
			}
		}
	}

	void OnDisable () {
		menuBtn.SetActive (true);
	}
}
