/*
 * On enable, hides every difficulty group, then activates the one at the current difficulty's enum
 * value and tints its icons and label with GameManager's difficulty colour.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIDifficultyDisplay : MonoBehaviour {

	public static UIDifficultyDisplay instance;

	[System.Serializable]
	public class DifficultyObjectData {
		public GameObject obj;
		public Text difficultyText;
		public Image[] difficultyIcons;

		public void Active(){
			obj.SetActive (true);

			for (int i = 0; i < difficultyIcons.Length; i++) {
				difficultyIcons [i].color = GameManager.instance.GetGameDifficultyColor();
			}
			
			difficultyText.color = GameManager.instance.GetGameDifficultyColor();
		}
	}

	[SerializeField]
	private DifficultyObjectData[] difficultyObjs;

	void Awake(){
		instance = this;
	}

	void OnEnable () {
		for (int i = 0; i < difficultyObjs.Length; i++) {
			difficultyObjs [i].obj.SetActive (false);
		}

		if (GameManager.isManagerReady) {
			// The array must follow the GameDifficulty order: a difficulty whose int value is 3
			// uses difficultyObjs[3].
			difficultyObjs [(int)GameManager.instance.GetGameDifficulty()].Active ();
		}
	}
}
